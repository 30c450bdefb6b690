/*
 * Wraps a list of contact-creation records sent together as one payload.
 */
using System.Collections.Generic;

namespace SendMessageManagerFrontend.DTOs
{
    public record ImportContactsDto(List<CreateContactDto> Contacts);
}
