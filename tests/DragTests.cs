/*
 * Drives the drag handler and RotateTo through Host scripts and reads the scene back with
 * Play.Obj: one test checks the ids taken from a dragged item's name, its move under Canvas and
 * its glide home, the other that every RotateTo overload ends on the end object's rotation.
 */
using UnityEngine;
using Xunit;

public class DragTests
{
    [Fact]
    public void DraggedItemReportsIdAndGroupRidesUnderCanvasAndGlidesBack()
    {
        var host = new Host();
        string output = host.Run("load CustomDragHandler\nadd Shelf\nadd Shelf/3-1-apple CustomDrag\nat Shelf/3-1-apple 2 3\nwait 0.1\n" +
            "mouse move 40 50\ncall 3-1-apple.OnBeginDrag\ncall 3-1-apple.OnDrag");

        Assert.Contains("3-1-apple.BeginDrag fired", output);
        Assert.Contains("3-1-apple.Drag fired", output);
        // The name 3-1-apple is expected to give drag id 3 and group id 1.
        Assert.Equal(3, Play.Obj("CustomDragHandler").GetComponent<CustomDragHandler>().curDragID);
        Assert.Equal(1, Play.Obj("CustomDragHandler").GetComponent<CustomDragHandler>().GroupID);
        var apple = Play.Obj("3-1-apple");
        Assert.Equal("Canvas", apple.transform.parent.name);
        Assert.Equal(new Vector3(40, 50, 100), apple.transform.position);

        // While dragged the item sits at the pointer with z 100; one second after the end call it
        // is back under Shelf at (2,3,0).
        output = host.Run("call 3-1-apple.OnEndDrag\nwait 1");
        Assert.Contains("3-1-apple.EndDrag fired", output);
        Assert.Equal("Shelf", apple.transform.parent.name);
        Assert.Equal(new Vector3(2, 3, 0), apple.transform.position);
    }

    [Fact]
    public void RotateToTurnsToTheEndObjectsRotationInEachForm()
    {
        var host = new Host();
        host.Run("add Wheel\nadd Start\nadd End\nat End 5 7");
        var wheel = Play.Obj("Wheel");
        Play.Obj("End").transform.eulerAngles = new Vector3(0, 0, 90);
        var turns = new System.Action[] {
            () => wheel.RotateTo(Play.Obj("Start"), Play.Obj("End"), 0.5f),
            () => wheel.RotateTo(Play.Obj("Start"), Play.Obj("End"), 0.5f, wheel, "Turned"),
            () => wheel.RotateTo(Play.Obj("Start"), Play.Obj("End"), 0.5f, wheel, "Turned", 1) };
        foreach (var turn in turns)
        {
            turn();
            // 0.6 seconds outlasts the 0.5-second turn, so each overload must have finished before
            // the angles are read.
            host.Run("wait 0.6");
            Assert.Equal(90f, wheel.transform.eulerAngles.z, 3);
            Assert.Equal(0f, wheel.transform.eulerAngles.x, 3);
        }
    }
}
