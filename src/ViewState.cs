/*
 * The four steps of a view opening and closing.
 */
namespace Architecture
{
    public enum ViewState
    {
        Opening,
        Opened,
        Closing,
        Closed
    }
}
