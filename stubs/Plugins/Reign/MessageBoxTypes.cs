// Stand-in for Reign's MessageBoxTypes and MessageBoxResult (Reign plug-in): the buttons of a native message box and the one pressed.
namespace Reign
{
    public enum MessageBoxTypes
    {
        Ok,
        OkCancel,
        Confirm
    }

    public enum MessageBoxResult
    {
        Ok,
        Cancel,
        Yes,
        No
    }

    public delegate void MessageBoxCallback(MessageBoxResult result);
}
