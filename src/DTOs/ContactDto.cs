/*
 * Holds the contact data shapes: a positional record for a contact as it is read, and a mutable
 * record with the subset of fields used to create one. The create record has no id, opt-in/opt-out
 * state, picture or timestamps, and takes the orientation only by id.
 */
namespace SendMessageManagerFrontend.DTOs;

/// <summary>
/// DTO para respuesta de Contact
/// </summary>
public record ContactDto(
    Guid Id,
    string PhoneNumber,
    string Name,
    string? Email,
    string? Company,
    bool IsMyContact,
    bool IsActive,
    bool OptOut,
    DateTime? OptOutAt,
    string? OptOutReason,
    bool OptIn,
    DateTime? OptInAt,
    string? OptInSource,
    List<string>? Tags,
    string? Notes,
    DateOnly? Birthday,
    Guid? SexualOrientationId,
    string? SexualOrientationName,
    string? ProfilePictureUrl,
    DateTime CreatedAt,
    DateTime? UpdatedAt,
    string? DialCode
);

/// <summary>
/// DTO para crear Contact
/// </summary>
public record CreateContactDto
{
    /// <summary>
    /// PhoneNumber and Name start as empty strings, so they are not null after the parameterless
    /// constructor; the other properties start as null or false.
    /// </summary>
    public string PhoneNumber { get; set; } = "";
    public string Name { get; set; } = "";
    public string? Email { get; set; }
    public string? Company { get; set; }
    public bool IsMyContact { get; set; }
    public List<string>? Tags { get; set; }
    public string? Notes { get; set; }
    public string? DialCode { get; set; }
    public DateOnly? Birthday { get; set; }
    public Guid? SexualOrientationId { get; set; }

    /// <summary>
    /// Lets an instance be built empty and filled through object initializers or setters.
    /// </summary>
    public CreateContactDto()
    {
    }

    /// <summary>
    /// Only phoneNumber and name are required; new CreateContactDto(phone, name) leaves Email, Tags
    /// and Birthday null and IsMyContact false.
    /// </summary>
    public CreateContactDto(
        string phoneNumber,
        string name,
        string? email = null,
        string? company = null,
        bool isMyContact = false,
        List<string>? tags = null,
        string? notes = null,
        string? dialCode = null,
        DateOnly? birthday = null,
        Guid? sexualOrientationId = null)
    {
        PhoneNumber = phoneNumber;
        Name = name;
        Email = email;
        Company = company;
        IsMyContact = isMyContact;
        Tags = tags;
        Notes = notes;
        DialCode = dialCode;
        Birthday = birthday;
        SexualOrientationId = sexualOrientationId;
    }
}
