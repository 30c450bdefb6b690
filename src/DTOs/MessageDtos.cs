/*
 * Single and bulk outgoing-message records, both defaulting to text with no attachment or client
 * request id.
 */
using System;
using System.Collections.Generic;

namespace SendMessageManagerFrontend.DTOs
{
    public record SendMessageDto(
        string To,
        string Message,
        MessageType MessageType = MessageType.Text,
        Guid? AttachmentId = null,
        DateTime? ScheduleAt = null,
        string? ClientRequestId = null
    );

    /// <summary>
    /// Unlike the single form, a bulk send takes a delay (default 5000) instead of a schedule time.
    /// </summary>
    public record SendBulkMessageDto(
        List<string> Contacts,
        string Message,
        MessageType MessageType = MessageType.Text,
        Guid? AttachmentId = null,
        int DelayBetween = 5000,
        string? ClientRequestId = null
    );
}
