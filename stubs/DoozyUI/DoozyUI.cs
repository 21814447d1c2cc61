// Stand-in for DoozyUI: the scripts import this namespace and call nothing from it.
namespace DoozyUI
{
}
