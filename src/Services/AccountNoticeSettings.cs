/*
 * Holds four notice on/off flags, an hour range that defaults to StartHour 9 and EndHour 18, and a
 * revision Guid.
 */
namespace SendMessageManagerFrontend.Services;

public sealed class AccountNoticeSettings
{
    public bool Quota { get; set; }
    public bool Trial { get; set; }
    public bool Renewal { get; set; }
    public bool Payment { get; set; }
    public int StartHour { get; set; } = 9;
    public int EndHour { get; set; } = 18;
    public Guid Revision { get; set; }
}
