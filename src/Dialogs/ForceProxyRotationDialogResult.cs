namespace SendMessageManagerFrontend.Dialogs;

/// <summary>
/// Result for the force proxy rotation dialog.
/// </summary>
public record ForceProxyRotationDialogResult(bool Bypass);
