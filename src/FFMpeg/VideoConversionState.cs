/*
 * A row's conversion state: Pending while waiting or encoding, then one of three end states.
 */
namespace VideoConverter.FFMpeg
{
    public enum VideoConversionState
    {
        NotStarted,
        Pending,
        Completed,
        Failed,
        Cancelled
    }
}
