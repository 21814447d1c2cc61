// The Player: the host's part of the engine stand-in. Reads commands from a file argument or standard input.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        using var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        new Host().Execute(input, Console.Out);
    }
}
