// Stands in for the app's server: contacts, their tags, CSV and WhatsApp imports, and the
// sexual-orientation reference list. Each change is pushed to the user as ContactsChanged.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using SendMessageManagerFrontend.DTOs;
using SendMessageManagerFrontend.Services;

namespace Backend;

public static class ContactEndpoints
{
    public static void MapContacts(this RouteGroupBuilder api)
    {
        api.MapGet("/v1/sexual-orientations", () => Store.SexualOrientations).RequireUser();

        api.MapGet("/v1/contacts", (HttpContext context, Store store, string? search, string? tag, bool? isActive,
            string? sortBy, string? sortDirection, int page = 1, int pageSize = 50) =>
        {
            var userId = context.CurrentUser().Id;
            List<ContactDto> list;
            lock (store.Sync) list = store.Contacts.Where(c => c.UserId == userId).Select(c => c.Item).ToList();
            IEnumerable<ContactDto> query = list;
            if (!string.IsNullOrWhiteSpace(search))
                query = query.Where(c => new[] { c.Name, c.PhoneNumber, c.Email, c.Company }
                    .Any(v => v?.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase) == true));
            if (!string.IsNullOrWhiteSpace(tag))
                query = query.Where(c => c.Tags?.Contains(tag, StringComparer.OrdinalIgnoreCase) == true);
            if (isActive is { } active) query = query.Where(c => c.IsActive == active);
            Func<ContactDto, object?> key = sortBy switch
            {
                "PhoneNumber" => c => c.PhoneNumber,
                "DialCode" => c => c.DialCode,
                "Email" => c => c.Email,
                "Company" => c => c.Company,
                "SexualOrientation" => c => c.SexualOrientationName,
                "Tags" => c => string.Join(", ", c.Tags ?? []),
                "Status" => c => c.IsActive,
                _ => c => c.Name,
            };
            var sorted = (sortDirection == "desc" ? query.OrderByDescending(key) : query.OrderBy(key)).ToList();
            page = Math.Max(page, 1);
            pageSize = pageSize < 1 ? 50 : pageSize;
            var items = sorted.Skip((page - 1) * pageSize).Take(pageSize).ToList();
            return new ContactListResponse(items, sorted.Count, page, pageSize, null);
        }).RequireUser();

        api.MapGet("/v1/contacts/tags", (HttpContext context, Store store) =>
        {
            var userId = context.CurrentUser().Id;
            lock (store.Sync)
                return store.Contacts.Where(c => c.UserId == userId).SelectMany(c => c.Item.Tags ?? [])
                    .Distinct(StringComparer.OrdinalIgnoreCase).Order().ToList();
        }).RequireUser();

        api.MapPost("/v1/contacts", async (HttpContext context, Store store, IHubContext<BroadcastHub> hub, CreateContactDto dto) =>
        {
            var userId = context.CurrentUser().Id;
            var phone = Digits(dto.PhoneNumber);
            if (Refused(dto.Name, dto.PhoneNumber) is { } refused) return refused;
            ContactDto contact;
            lock (store.Sync)
            {
                if (FindByPhone(store, userId, phone) is not null)
                    return Results.Conflict(new { error = "A contact with this phone number already exists." });
                contact = NewContact(phone, dto.Name.Trim(), dto.IsMyContact) with
                {
                    Email = dto.Email, Company = dto.Company, Tags = dto.Tags ?? [], Notes = dto.Notes,
                    DialCode = dto.DialCode, Birthday = dto.Birthday, SexualOrientationId = dto.SexualOrientationId,
                    SexualOrientationName = OrientationName(context, dto.SexualOrientationId),
                };
                store.Contacts.Add(new Owned<ContactDto>(userId, contact));
            }
            await ContactsChanged(store, hub, userId);
            return Results.Ok(contact);
        }).RequireUser();

        api.MapPut("/v1/contacts/{id:guid}", async (Guid id, HttpContext context, Store store, IHubContext<BroadcastHub> hub, UpdateContactDto dto) =>
        {
            var userId = context.CurrentUser().Id;
            var phone = Digits(dto.PhoneNumber);
            if (Refused(dto.Name, dto.PhoneNumber) is { } refused) return refused;
            ContactDto contact;
            lock (store.Sync)
            {
                var owned = Find(store, userId, id);
                if (owned is null) return Results.NotFound();
                if (FindByPhone(store, userId, phone) is { } other && other.Item.Id != id)
                    return Results.Conflict(new { error = "A contact with this phone number already exists." });
                owned.Item = contact = owned.Item with
                {
                    Name = dto.Name.Trim(), PhoneNumber = phone, Email = dto.Email, Company = dto.Company,
                    IsActive = dto.IsActive ?? owned.Item.IsActive, Tags = dto.Tags ?? [], Notes = dto.Notes,
                    DialCode = dto.DialCode, Birthday = dto.Birthday, SexualOrientationId = dto.SexualOrientationId,
                    SexualOrientationName = OrientationName(context, dto.SexualOrientationId), UpdatedAt = DateTime.UtcNow,
                };
            }
            await ContactsChanged(store, hub, userId);
            return Results.Ok(contact);
        }).RequireUser();

        api.MapDelete("/v1/contacts/{id:guid}", async (Guid id, HttpContext context, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var userId = context.CurrentUser().Id;
            if (Delete(store, userId, [id]) == 0) return Results.NotFound();
            await ContactsChanged(store, hub, userId);
            return Results.NoContent();
        }).RequireUser();

        api.MapDelete("/v1/contacts/bulk", async (HttpContext context, Store store, IHubContext<BroadcastHub> hub, [FromBody] List<Guid> ids) =>
        {
            var userId = context.CurrentUser().Id;
            var deleted = Delete(store, userId, ids);
            await ContactsChanged(store, hub, userId);
            return new BulkDeleteResult(deleted);
        }).RequireUser();

        api.MapPost("/v1/contacts/{id:guid}/reactivate", async (Guid id, HttpContext context, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var userId = context.CurrentUser().Id;
            ContactDto contact;
            lock (store.Sync)
            {
                var owned = Find(store, userId, id);
                if (owned is null) return Results.NotFound();
                owned.Item = contact = owned.Item with
                {
                    IsActive = true, OptOut = false, OptOutAt = null, OptOutReason = null, UpdatedAt = DateTime.UtcNow,
                };
            }
            await ContactsChanged(store, hub, userId);
            return Results.Ok(contact);
        }).RequireUser();

        api.MapPost("/v1/contacts/import-csv", async (HttpContext context, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var userId = context.CurrentUser().Id;
            var form = await context.Request.ReadFormAsync();
            if (form.Files["file"] is not { } file) return Results.BadRequest(new { error = "No file." });
            bool.TryParse(form["hasHeader"], out var hasHeader);
            using var reader = new StreamReader(file.OpenReadStream());
            var result = ImportCsv(store, userId, await reader.ReadToEndAsync(), hasHeader);
            await ContactsChanged(store, hub, userId);
            return Results.Ok(result);
        }).RequireUser();

        api.MapPost("/v1/contacts/import-from-whatsapp", async (HttpContext context, Store store, IHubContext<BroadcastHub> hub) =>
        {
            var userId = context.CurrentUser().Id;
            if (!Connected(store, userId)) return NotConnected(context);
            int created = 0, updated = 0, hidden = 0;
            lock (store.Sync)
            {
                foreach (var entry in store.WhatsAppAddressBook.GetValueOrDefault(userId) ?? [])
                {
                    var phone = Digits(entry.PhoneNumber);
                    var existing = phone.Length > 0
                        ? FindByPhone(store, userId, phone)
                        : store.Contacts.FirstOrDefault(c => c.UserId == userId && c.Item.PhoneNumber == "" && c.Item.Name == entry.Name);
                    if (existing is null)
                    {
                        store.Contacts.Add(new Owned<ContactDto>(userId, NewContact(phone, entry.Name, isMyContact: true)));
                        created++;
                        if (phone.Length == 0) hidden++;
                    }
                    // A sender who gave no name is listed under the phone, which renames no one.
                    else if ((entry.Name == entry.PhoneNumber ? existing.Item.Name : entry.Name) is var name
                        && (!existing.Item.IsMyContact || existing.Item.Name != name))
                    {
                        existing.Item = existing.Item with { Name = name, IsMyContact = true, UpdatedAt = DateTime.UtcNow };
                        updated++;
                    }
                }
            }
            await ContactsChanged(store, hub, userId);
            return Results.Ok(new BulkImportResult(created, updated, hidden));
        }).RequireUser();
    }

    /// <summary>Why a contact's name and phone can't be saved, or null when they can.</summary>
    private static IResult? Refused(string? name, string? phoneNumber) =>
        string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(phoneNumber)
            ? Results.BadRequest(new { error = "Name and phone number are required." })
            : !ValidPhone(phoneNumber) ? Results.BadRequest(new { error = "Invalid phone number." }) : null;

    /// <summary>Imports CSV rows (comma or semicolon separated) with the dialog's columns,
    /// Nome,Telefone,DDI,Email,Empresa,Tags: in that order without a header, by name with one.</summary>
    private static CsvImportResult ImportCsv(Store store, Guid userId, string text, bool hasHeader)
    {
        var lines = text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0).ToList();
        var separator = lines.Count > 0 && lines[0].Count(ch => ch == ';') > lines[0].Count(ch => ch == ',') ? ';' : ',';
        string[] Cells(string line) => line.Split(separator).Select(c => c.Trim().Trim('"').Trim()).ToArray();
        int nameColumn = 0, phoneColumn = 1, dialColumn = 2, emailColumn = 3, companyColumn = 4, tagsColumn = 5;
        if (hasHeader && lines.Count > 0)
        {
            var header = Cells(lines[0]).Select(h => h.ToLowerInvariant()).ToList();
            int Column(params string[] names) => header.FindIndex(h => names.Any(h.Contains));
            phoneColumn = Column("phone", "fone", "celular", "whatsapp", "numero", "número", "number");
            nameColumn = Column("name", "nome");
            dialColumn = Column("ddi", "dial");
            emailColumn = Column("mail");
            companyColumn = Column("company", "empresa");
            tagsColumn = Column("tag");
            lines.RemoveAt(0);
        }

        int created = 0, skipped = 0, lineNumber = hasHeader ? 1 : 0;
        var errors = new List<string>();
        var validations = new List<NumberValidationResult>();
        lock (store.Sync)
        {
            foreach (var line in lines)
            {
                lineNumber++;
                var cells = Cells(line);
                string Cell(int i) => i >= 0 && i < cells.Length ? cells[i] : "";
                var rawPhone = Cell(phoneColumn);
                var name = Cell(nameColumn);
                var phone = Digits(rawPhone);
                string status;
                if (rawPhone.Length == 0)
                {
                    status = "error_missing_phone";
                    errors.Add($"Line {lineNumber}: missing phone number");
                }
                else if (!ValidPhone(rawPhone))
                {
                    status = "invalid_number";
                    errors.Add($"Line {lineNumber}: invalid phone number {rawPhone}");
                }
                else if (FindByPhone(store, userId, phone) is not null)
                {
                    status = "skipped_duplicate";
                    skipped++;
                }
                else
                {
                    var tags = Cell(tagsColumn).Split(['|', ',', ';'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();
                    store.Contacts.Add(new Owned<ContactDto>(userId, NewContact(phone, name.Length > 0 ? name : phone, false) with
                    {
                        DialCode = NullIfEmpty(Cell(dialColumn)), Email = NullIfEmpty(Cell(emailColumn)),
                        Company = NullIfEmpty(Cell(companyColumn)), Tags = tags,
                    }));
                    status = "imported";
                    created++;
                }
                validations.Add(new NumberValidationResult(phone.Length > 0 ? phone : rawPhone, name, status));
            }
        }
        return new CsvImportResult(created, skipped, errors, validations);
    }

    internal static bool Connected(Store store, Guid userId) => store.IsWhatsAppConnected(userId);

    internal static IResult NotConnected(HttpContext context) => Results.BadRequest(new { error = NotConnectedText(context) });

    internal static string NotConnectedText(HttpContext context) =>
        Portuguese(context) ? "O WhatsApp não está conectado." : "WhatsApp is not connected.";

    private static bool Portuguese(HttpContext context) =>
        context.Request.Headers.AcceptLanguage.ToString().StartsWith("pt", StringComparison.OrdinalIgnoreCase);

    internal static async Task ContactsChanged(Store store, IHubContext<BroadcastHub> hub, Guid userId)
    {
        store.Changed(userId);
        await hub.Clients.Group(BroadcastHub.UserGroup(userId)).SendAsync("ContactsChanged");
    }

    internal static string Digits(string? value) => new((value ?? "").Where(char.IsDigit).ToArray());

    /// <summary>8 to 15 digits, written with nothing but digits, spaces, +, -, dots and brackets.</summary>
    private static bool ValidPhone(string value) =>
        value.All(ch => char.IsDigit(ch) || " +-.()".Contains(ch)) && Digits(value).Length is >= 8 and <= 15;

    private static string? NullIfEmpty(string value) => value.Length == 0 ? null : value;

    private static ContactDto NewContact(string phone, string name, bool isMyContact) => new(
        Guid.NewGuid(), phone, name, null, null, isMyContact, IsActive: true, OptOut: false, null, null,
        OptIn: false, null, null, [], null, null, null, null, null, DateTime.UtcNow, null, null);

    private static string? OrientationName(HttpContext context, Guid? id) =>
        Store.SexualOrientations.FirstOrDefault(o => o.Id == id) is { } o
            ? Portuguese(context) ? o.NamePt : o.NameEn
            : null;

    private static Owned<ContactDto>? Find(Store store, Guid userId, Guid id) =>
        store.Contacts.FirstOrDefault(c => c.UserId == userId && c.Item.Id == id);

    private static Owned<ContactDto>? FindByPhone(Store store, Guid userId, string digits) =>
        digits.Length == 0 ? null : store.Contacts.FirstOrDefault(c => c.UserId == userId && HasNumber(c.Item, digits));

    /// <summary>Whether the contact has that number, written with or without its DDI.</summary>
    internal static bool HasNumber(ContactDto contact, string digits) =>
        contact.PhoneNumber == digits || Digits(contact.DialCode) + contact.PhoneNumber == digits;

    private static int Delete(Store store, Guid userId, ICollection<Guid> ids)
    {
        lock (store.Sync)
        {
            store.GroupMembers.RemoveAll(m => ids.Contains(m.ContactId) && store.Contacts.Any(c => c.UserId == userId && c.Item.Id == m.ContactId));
            return store.Contacts.RemoveAll(c => c.UserId == userId && ids.Contains(c.Item.Id));
        }
    }
}
