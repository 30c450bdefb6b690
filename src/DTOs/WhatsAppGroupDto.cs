/*
 * Immutable record describing a WhatsApp group, including its JID and optional last sync time.
 */
namespace SendMessageManagerFrontend.DTOs;

public record WhatsAppGroupDto(
    Guid Id,
    string Name,
    string GroupJid,
    int ParticipantCount,
    string? Owner,
    string? ProfilePicUrl,
    DateTime? LastSyncedAt);
