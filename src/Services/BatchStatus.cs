/*
 * Lifecycle states of a batch, stored as explicit integer values.
 */
namespace SendMessageManagerFrontend.Services;

public enum BatchStatus
{
    Pending = 0,
    Running = 1,
    Paused = 2,
    Completed = 3,
    Failed = 4,
    Cancelled = 5,
}
