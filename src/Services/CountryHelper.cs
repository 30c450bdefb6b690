/*
 * Holds a fixed table of countries, each with an ISO code, a name, a dial code and a flag key. It
 * converts between the two ways callers identify a country: a two-letter ISO code or the digits of
 * its dial code. NormalizeToIsoCode, NormalizeToDialDigits, GetByCode, GetByDialDigits and
 * GetDialDigits call one another, and every path that finds no match falls back to the first table
 * row, Brazil. The calls end because each chain reaches a two-letter code, which
 * NormalizeToIsoCode resolves without going back to dial digits. GetCountryFlagSvg turns a code
 * into Blazor markup: a small round SVG for some countries, a regional-indicator emoji from
 * CountryFlagEmoji for the rest, or a grey question mark for input that is not two characters
 * long.
 */
using Microsoft.AspNetCore.Components;

namespace SendMessageManagerFrontend.Services;

/// <summary>
/// Has no state apart from the Countries table, so every method returns a value that depends only
/// on its arguments and that table, and no setup call is needed before use.
/// </summary>
public static class CountryHelper
{
    /// <summary>
    /// One table row. DialCode keeps the leading plus and, in some rows, a hyphen before an area
    /// code ("+1-264"), so code that compares dial codes first strips it to digits through
    /// GetDialDigits. Code is the upper-case key that every lookup compares with ordinal equality.
    /// </summary>
    public record CountryOption(string Code, string Name, string DialCode, string Flag);

    /// <summary>
    /// Array order matters: index 0 is the fallback for every failed lookup and for blank input,
    /// and each search uses FirstOrDefault, so the earliest row wins when rows share a key. Several
    /// dial codes repeat ("+1" for Canada and the United States, "+7" for Kazakhstan and Russia,
    /// "+47" for three rows), so a search for digits "1" returns Canada, which comes first. Code
    /// "MS" also appears twice, and code lookups return the earlier row, Ilhas Montserrat.
    /// </summary>
    public static readonly CountryOption[] Countries =
    [
        new("BR", "Brasil", "+55", "br"),
        new("AF", "Afeganistão", "+93", "af"),
        new("ZA", "África do Sul", "+27", "za"),
        new("AL", "Albânia", "+355", "al"),
        new("DE", "Alemanha", "+49", "de"),
        new("AD", "Andorra", "+376", "ad"),
        new("AO", "Angola", "+244", "ao"),
        new("AI", "Anguilla", "+1-264", "ai"),
        new("AG", "Antígua e Barbuda", "+1-268", "ag"),
        new("SA", "Arábia Saudita", "+966", "sa"),
        new("DZ", "Argélia", "+213", "dz"),
        new("AR", "Argentina", "+54", "ar"),
        new("AM", "Armênia", "+374", "am"),
        new("AW", "Aruba", "+297", "aw"),
        new("AU", "Austrália", "+61", "au"),
        new("AT", "Áustria", "+43", "at"),
        new("AZ", "Azerbaijão", "+994", "az"),
        new("BS", "Bahamas", "+1-242", "bs"),
        new("BD", "Bangladesh", "+880", "bd"),
        new("BB", "Barbados", "+1-246", "bb"),
        new("BH", "Bahrein", "+973", "bh"),
        new("BE", "Bélgica", "+32", "be"),
        new("BZ", "Belize", "+501", "bz"),
        new("BJ", "Benim", "+229", "bj"),
        new("BY", "Bielorrússia", "+375", "by"),
        new("MM", "Birmânia", "+95", "mm"),
        new("BO", "Bolívia", "+591", "bo"),
        new("BA", "Bósnia e Herzegovina", "+387", "ba"),
        new("BW", "Botsuana", "+267", "bw"),
        new("BN", "Brunei", "+673", "bn"),
        new("BG", "Bulgária", "+359", "bg"),
        new("BF", "Burquina Fasso", "+226", "bf"),
        new("BI", "Burundi", "+257", "bi"),
        new("BT", "Butão", "+975", "bt"),
        new("CV", "Cabo Verde", "+238", "cv"),
        new("KH", "Camboja", "+855", "kh"),
        new("CM", "Camarões", "+237", "cm"),
        new("CA", "Canadá", "+1", "ca"),
        new("QA", "Catar", "+974", "qa"),
        new("KZ", "Cazaquistão", "+7", "kz"),
        new("TD", "Chade", "+235", "td"),
        new("CL", "Chile", "+56", "cl"),
        new("CN", "China", "+86", "cn"),
        new("CY", "Chipre", "+357", "cy"),
        new("SG", "Cingapura", "+65", "sg"),
        new("CO", "Colômbia", "+57", "co"),
        new("KM", "Comores", "+269", "km"),
        new("CG", "Congo", "+242", "cg"),
        new("CD", "Congo (RDC)", "+243", "cd"),
        new("KP", "Coreia do Norte", "+850", "kp"),
        new("KR", "Coreia do Sul", "+82", "kr"),
        new("CI", "Costa do Marfim", "+225", "ci"),
        new("CR", "Costa Rica", "+506", "cr"),
        new("HR", "Croácia", "+385", "hr"),
        new("CU", "Cuba", "+53", "cu"),
        new("DK", "Dinamarca", "+45", "dk"),
        new("DJ", "Djibuti", "+253", "dj"),
        new("DM", "Dominica", "+1-767", "dm"),
        new("DO", "Rep. Dominicana", "+1-809", "do"),
        new("EG", "Egito", "+20", "eg"),
        new("SV", "El Salvador", "+503", "sv"),
        new("AE", "Emirados Árabes", "+971", "ae"),
        new("EC", "Equador", "+593", "ec"),
        new("ER", "Eritreia", "+291", "er"),
        new("SK", "Eslováquia", "+421", "sk"),
        new("SI", "Eslovênia", "+386", "si"),
        new("ES", "Espanha", "+34", "es"),
        new("US", "Estados Unidos", "+1", "us"),
        new("EE", "Estônia", "+372", "ee"),
        new("ET", "Etiópia", "+251", "et"),
        new("FJ", "Fiji", "+679", "fj"),
        new("PH", "Filipinas", "+63", "ph"),
        new("FI", "Finlândia", "+358", "fi"),
        new("FR", "França", "+33", "fr"),
        new("GA", "Gabão", "+241", "ga"),
        new("GM", "Gâmbia", "+220", "gm"),
        new("GH", "Gana", "+233", "gh"),
        new("GE", "Geórgia", "+995", "ge"),
        new("GI", "Gibraltar", "+350", "gi"),
        new("GD", "Granada", "+1-473", "gd"),
        new("GR", "Grécia", "+30", "gr"),
        new("GL", "Groelândia", "+299", "gl"),
        new("GP", "Guadalupe", "+590", "gp"),
        new("GU", "Guam", "+1-671", "gu"),
        new("GT", "Guatemala", "+502", "gt"),
        new("GG", "Guernsey", "+44-1481", "gg"),
        new("GN", "Guiné", "+224", "gn"),
        new("GQ", "Guiné Equatorial", "+240", "gq"),
        new("GW", "Guiné-Bissau", "+245", "gw"),
        new("GY", "Guiana", "+592", "gy"),
        new("HT", "Haiti", "+509", "ht"),
        new("HN", "Honduras", "+504", "hn"),
        new("HK", "Hong Kong", "+852", "hk"),
        new("HU", "Hungria", "+36", "hu"),
        new("YE", "Iêmen", "+967", "ye"),
        new("BV", "Ilha Bouvet", "+47", "bv"),
        new("IM", "Ilha de Man", "+44-1624", "im"),
        new("CX", "Ilha Christmas", "+61", "cx"),
        new("NF", "Ilha Norfolk", "+672", "nf"),
        new("KY", "Ilhas Cayman", "+1-345", "ky"),
        new("CK", "Ilhas Cook", "+682", "ck"),
        new("FO", "Ilhas Faroé", "+298", "fo"),
        new("MV", "Ilhas Maldivas", "+960", "mv"),
        new("MS", "Ilhas Montserrat", "+1-664", "ms"),
        new("SB", "Ilhas Salomão", "+677", "sb"),
        new("TC", "Ilhas Turcas e Caicos", "+1-649", "tc"),
        new("VG", "Ilhas Virgens Brit.", "+1-284", "vg"),
        new("VI", "Ilhas Virgens E.U.A.", "+1-340", "vi"),
        new("IN", "Índia", "+91", "in"),
        new("ID", "Indonésia", "+62", "id"),
        new("IR", "Irã", "+98", "ir"),
        new("IQ", "Iraque", "+964", "iq"),
        new("IE", "Irlanda", "+353", "ie"),
        new("IS", "Islândia", "+354", "is"),
        new("IL", "Israel", "+972", "il"),
        new("IT", "Itália", "+39", "it"),
        new("JM", "Jamaica", "+1-876", "jm"),
        new("JP", "Japão", "+81", "jp"),
        new("JE", "Jersey", "+44-1534", "je"),
        new("JO", "Jordânia", "+962", "jo"),
        new("KW", "Kuwait", "+965", "kw"),
        new("LA", "Laos", "+856", "la"),
        new("LS", "Lesoto", "+266", "ls"),
        new("LV", "Letônia", "+371", "lv"),
        new("LB", "Líbano", "+961", "lb"),
        new("LY", "Líbia", "+218", "ly"),
        new("LR", "Libéria", "+231", "lr"),
        new("LI", "Liechtenstein", "+423", "li"),
        new("LT", "Lituânia", "+370", "lt"),
        new("LU", "Luxemburgo", "+352", "lu"),
        new("MO", "Macau", "+853", "mo"),
        new("MK", "Macedônia do Norte", "+389", "mk"),
        new("MG", "Madagascar", "+261", "mg"),
        new("MY", "Malásia", "+60", "my"),
        new("MW", "Malawi", "+265", "mw"),
        new("ML", "Mali", "+223", "ml"),
        new("MT", "Malta", "+356", "mt"),
        new("MA", "Marrocos", "+212", "ma"),
        new("MQ", "Martinica", "+596", "mq"),
        new("MU", "Maurício", "+230", "mu"),
        new("MR", "Mauritânia", "+222", "mr"),
        new("MX", "México", "+52", "mx"),
        new("FM", "Micronésia", "+691", "fm"),
        new("MZ", "Moçambique", "+258", "mz"),
        new("MD", "Moldávia", "+373", "md"),
        new("MC", "Mônaco", "+377", "mc"),
        new("MN", "Mongólia", "+976", "mn"),
        new("ME", "Montenegro", "+382", "me"),
        new("MS", "Montserrat", "+1-664", "ms2"),
        new("NA", "Namíbia", "+264", "na"),
        new("NR", "Nauru", "+674", "nr"),
        new("NP", "Nepal", "+977", "np"),
        new("NI", "Nicarágua", "+505", "ni"),
        new("NE", "Níger", "+227", "ne"),
        new("NG", "Nigéria", "+234", "ng"),
        new("NU", "Niue", "+683", "nu"),
        new("NO", "Noruega", "+47", "no"),
        new("NC", "Nova Caledônia", "+687", "nc"),
        new("NZ", "Nova Zelândia", "+64", "nz"),
        new("OM", "Omã", "+968", "om"),
        new("NL", "Países Baixos", "+31", "nl"),
        new("PA", "Panamá", "+507", "pa"),
        new("PG", "Papua-Nova Guiné", "+675", "pg"),
        new("PK", "Paquistão", "+92", "pk"),
        new("PY", "Paraguai", "+595", "py"),
        new("PE", "Peru", "+51", "pe"),
        new("PF", "Polinésia Francesa", "+689", "pf"),
        new("PL", "Polônia", "+48", "pl"),
        new("PR", "Porto Rico", "+1-787", "pr"),
        new("PT", "Portugal", "+351", "pt"),
        new("KE", "Quênia", "+254", "ke"),
        new("KG", "Quirguistão", "+996", "kg"),
        new("GB", "Reino Unido", "+44", "gb"),
        new("CF", "Rep. Centro-Africana", "+236", "cf"),
        new("CZ", "Rep. Tcheca", "+420", "cz"),
        new("RE", "Reunião", "+262", "re"),
        new("RO", "Romênia", "+40", "ro"),
        new("RW", "Ruanda", "+250", "rw"),
        new("RU", "Rússia", "+7", "ru"),
        new("EH", "Saara Ocidental", "+212", "eh"),
        new("WS", "Samoa", "+685", "ws"),
        new("AS", "Samoa Americana", "+1-684", "as"),
        new("SM", "San Marino", "+378", "sm"),
        new("ST", "São Tomé e Príncipe", "+239", "st"),
        new("SC", "Seicheles", "+248", "sc"),
        new("SN", "Senegal", "+221", "sn"),
        new("SL", "Serra Leoa", "+232", "sl"),
        new("RS", "Sérvia", "+381", "rs"),
        new("LK", "Sri Lanka", "+94", "lk"),
        new("SZ", "Suazilândia", "+268", "sz"),
        new("SD", "Sudão", "+249", "sd"),
        new("SS", "Sudão do Sul", "+211", "ss"),
        new("SE", "Suécia", "+46", "se"),
        new("CH", "Suíça", "+41", "ch"),
        new("SR", "Suriname", "+597", "sr"),
        new("SJ", "Svalbard", "+47", "sj"),
        new("TH", "Tailândia", "+66", "th"),
        new("TW", "Taiwan", "+886", "tw"),
        new("TJ", "Tajiquistão", "+992", "tj"),
        new("TZ", "Tanzânia", "+255", "tz"),
        new("TL", "Timor-Leste", "+670", "tl"),
        new("TG", "Togo", "+228", "tg"),
        new("TK", "Tokelau", "+690", "tk"),
        new("TO", "Tonga", "+676", "to"),
        new("TT", "Trinidad e Tobago", "+1-868", "tt"),
        new("TN", "Tunísia", "+216", "tn"),
        new("TM", "Turcomenistão", "+993", "tm"),
        new("TR", "Turquia", "+90", "tr"),
        new("TV", "Tuvalu", "+688", "tv"),
        new("UA", "Ucrânia", "+380", "ua"),
        new("UG", "Uganda", "+256", "ug"),
        new("UY", "Uruguai", "+598", "uy"),
        new("UZ", "Uzbequistão", "+998", "uz"),
        new("VU", "Vanuatu", "+678", "vu"),
        new("VE", "Venezuela", "+58", "ve"),
        new("VN", "Vietnã", "+84", "vn"),
        new("ZM", "Zâmbia", "+260", "zm"),
        new("ZW", "Zimbábue", "+263", "zw"),
    ];

    /// <summary>
    /// Resolves any accepted input form (ISO code, dial code or blank) to a row by normalizing it
    /// to an ISO code and then scanning for that code. NormalizeToIsoCode only returns codes
    /// present in the table, and the ?? keeps the result non-null even so. Example: " us " becomes
    /// "US" and returns Estados Unidos, "+44" becomes "GB", and "zz" returns Brasil.
    /// </summary>
    public static CountryOption GetByCode(string code)
        => Countries.FirstOrDefault(c => c.Code == NormalizeToIsoCode(code)) ?? Countries[0];

    /// <summary>
    /// Keeps only the digit characters of the matched row's dial code, so "+1-264" yields "1264"
    /// and "+55" yields "55". The input goes through GetByCode, so it may be an ISO code or a dial
    /// code, and unknown input yields Brazil's "55".
    /// </summary>
    public static string GetDialDigits(string code)
        => new(GetByCode(code).DialCode.Where(char.IsDigit).ToArray());

    /// <summary>
    /// Finds the first row whose stripped dial code equals the normalized input exactly. A prefix
    /// does not match, so "1264" finds Anguilla but "12" finds nothing and returns Brasil. Each
    /// candidate's digits come from GetDialDigits called with that row's own code, which for the
    /// repeated "MS" rows reads the first of them.
    /// </summary>
    public static CountryOption GetByDialDigits(string dialDigits)
    {
        // Accepts an ISO code here as well: "GB" becomes "44" before the scan, and blank input
        // becomes "55".
        var normalizedDialDigits = NormalizeToDialDigits(dialDigits);
        return Countries.FirstOrDefault(country => GetDialDigits(country.Code) == normalizedDialDigits)
               ?? Countries[0];
    }

    /// <summary>
    /// Returns an upper-case code that is always present in the table. Two-letter alphabetic input
    /// is treated as an ISO code; anything else is treated as a dial code and mapped back through
    /// GetByDialDigits.
    /// </summary>
    public static string NormalizeToIsoCode(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            // Null, empty or whitespace-only input maps to Brazil's code, the first row.
            return Countries[0].Code;
        }

        var trimmedValue = value.Trim();
        // char.IsLetter also accepts letters outside A–Z; such pairs pass this test, miss the
        // table and fall back to Brasil. Two-letter input never reaches the dial-code branch, and
        // this is what stops the mutual calls with NormalizeToDialDigits from looping.
        if (trimmedValue.Length == 2 && char.IsLetter(trimmedValue[0]) && char.IsLetter(trimmedValue[1]))
        {
            var normalizedIsoCode = trimmedValue.ToUpperInvariant();
            // A well-formed but unknown code such as "XX" is not kept; it collapses to the
            // fallback so callers always get a code that has a row.
            return Countries.Any(country => country.Code == normalizedIsoCode)
                ? normalizedIsoCode
                : Countries[0].Code;
        }

        // Example: "+1-264" gives the digits "1264" and returns "AI". "+1" returns "CA" because
        // Canada comes before the United States. Text with no digits, like "abc", falls to "55"
        // and returns "BR".
        return GetByDialDigits(trimmedValue).Code;
    }

    /// <summary>
    /// Returns only digit characters. Unlike NormalizeToIsoCode, it does not check that the digits
    /// belong to any row: "999" comes back as "999", and only a later GetByDialDigits maps it to
    /// the fallback.
    /// </summary>
    public static string NormalizeToDialDigits(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            // Same fallback as NormalizeToIsoCode: blank input yields Brazil's dial digits, "55".
            return GetDialDigits(Countries[0].Code);
        }

        var trimmedValue = value.Trim();
        if (trimmedValue.Length == 2 && char.IsLetter(trimmedValue[0]) && char.IsLetter(trimmedValue[1]))
        {
            // Two letters are treated as an ISO code and looked up, so "gb" gives "44" and an
            // unknown pair like "zz" gives "55" through GetByCode's fallback.
            return GetDialDigits(trimmedValue.ToUpperInvariant());
        }

        // Drops the plus sign, hyphens, spaces and every other non-digit, so "+44-1481" becomes
        // "441481". The digits keep their order and their count is not checked.
        var digitsOnly = new string(trimmedValue.Where(char.IsDigit).ToArray());
        // Input without any digit, such as "+-" or "abc", yields the fallback "55" instead of an
        // empty string. Only an empty digitsOnly can trigger this test, since the string holds no
        // whitespace after filtering.
        return string.IsNullOrWhiteSpace(digitsOnly)
            ? GetDialDigits(Countries[0].Code)
            : digitsOnly;
    }

    /// <summary>
    /// Returns raw markup that Blazor inserts without encoding; the only caller value placed into
    /// it is size, as a number. size sets the pixel width and height, and each SVG keeps a 24-by-24
    /// viewBox, so its shapes scale with size. Matching ignores case, because the switch
    /// lower-cases the code and the emoji path upper-cases it.
    /// </summary>
    public static MarkupString GetCountryFlagSvg(string code, int size = 18)
    {
        // Null, empty or any length other than two gives a grey circle with a question mark. Its
        // font size is size - 4, so the default 18 gives 14px.
        if (string.IsNullOrEmpty(code) || code.Length != 2)
            return new MarkupString($"<span style=\"display:inline-block;width:{size}px;height:{size}px;line-height:{size}px;text-align:center;font-size:{size - 4}px;border-radius:50%;background:#ccc;color:white;font-weight:bold\">?</span>");

        // Only the codes listed here get an SVG. Each one draws simplified stripes or shapes in a
        // 24-unit square and uses border-radius 50% with overflow hidden to crop it to a circle,
        // the same round shape as the placeholder. Any other two-character code yields null and
        // goes on to the emoji fallback.
        string? svg = code.ToLowerInvariant() switch
        {
            "br" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"24\" fill=\"#009c3b\"/><polygon points=\"12,3 21,12 12,21 3,12\" fill=\"#ffdf00\"/><circle cx=\"12\" cy=\"12\" r=\"4.5\" fill=\"#002776\"/></svg>",
            "ar" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"24\" fill=\"#74acdf\"/><rect width=\"24\" height=\"4\" y=\"10\" fill=\"white\"/><rect width=\"24\" height=\"2\" y=\"11\" fill=\"#6cace4\"/></svg>",
            "us" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"24\" fill=\"#b31942\"/><rect width=\"24\" height=\"2\" y=\"4\" fill=\"white\"/><rect width=\"24\" height=\"2\" y=\"8\" fill=\"white\"/><rect width=\"24\" height=\"2\" y=\"12\" fill=\"white\"/><rect width=\"24\" height=\"2\" y=\"16\" fill=\"white\"/><rect width=\"24\" height=\"2\" y=\"20\" fill=\"white\"/><rect width=\"10\" height=\"14\" fill=\"#0a3161\"/></svg>",
            "mx" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"8\" height=\"24\" fill=\"#006847\"/><rect width=\"8\" height=\"24\" x=\"8\" fill=\"white\"/><rect width=\"8\" height=\"24\" x=\"16\" fill=\"#ce1126\"/></svg>",
            "co" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#fcd116\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"#003893\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#ce1126\"/></svg>",
            "cl" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#d52b1e\"/><rect width=\"24\" height=\"16\" y=\"8\" fill=\"white\"/><rect width=\"8\" height=\"8\" fill=\"#0039a6\"/><circle cx=\"4\" cy=\"4\" r=\"2\" fill=\"white\"/></svg>",
            "pe" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"8\" height=\"24\" fill=\"#d91023\"/><rect width=\"8\" height=\"24\" x=\"8\" fill=\"white\"/><rect width=\"8\" height=\"24\" x=\"16\" fill=\"#d91023\"/></svg>",
            "uy" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"6\" fill=\"white\"/><rect width=\"24\" height=\"6\" y=\"6\" fill=\"#0038a8\"/><rect width=\"24\" height=\"6\" y=\"12\" fill=\"white\"/><rect width=\"24\" height=\"6\" y=\"18\" fill=\"#0038a8\"/><rect width=\"8\" height=\"12\" fill=\"#fcd116\"/></svg>",
            "py" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#d52b1e\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"white\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#0038a8\"/></svg>",
            "bo" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#d52b1e\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"#f9e300\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#007934\"/></svg>",
            "ec" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#ffd100\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"#0038a8\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#ce1126\"/></svg>",
            "ve" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#cf142b\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"#00247d\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#cf142b\"/></svg>",
            "cr" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"6\" fill=\"#002b7f\"/><rect width=\"24\" height=\"6\" y=\"6\" fill=\"white\"/><rect width=\"24\" height=\"6\" y=\"12\" fill=\"#002b7f\"/><rect width=\"24\" height=\"6\" y=\"18\" fill=\"white\"/></svg>",
            "cu" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"6\" fill=\"#002a8f\"/><rect width=\"24\" height=\"4\" y=\"7\" fill=\"white\"/><rect width=\"24\" height=\"6\" y=\"12\" fill=\"#002a8f\"/><rect width=\"24\" height=\"4\" y=\"19\" fill=\"white\"/></svg>",
            "gt" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#4997d0\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"white\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#4997d0\"/></svg>",
            "hn" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#0073cf\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"white\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#0073cf\"/></svg>",
            "ni" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#0067c6\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"white\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#0067c6\"/></svg>",
            "pa" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"12\" height=\"12\" fill=\"white\"/><rect width=\"12\" height=\"12\" x=\"12\" fill=\"#005293\"/><rect width=\"12\" height=\"12\" y=\"12\" fill=\"#005293\"/><rect width=\"12\" height=\"12\" x=\"12\" y=\"12\" fill=\"white\"/></svg>",
            "sv" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#0f47af\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"white\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#0f47af\"/></svg>",
            "do" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#002d62\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"white\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#ce1126\"/></svg>",
            "ca" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"12\" height=\"12\" fill=\"#ff0000\"/><rect width=\"12\" height=\"12\" x=\"12\" fill=\"white\"/><rect width=\"12\" height=\"12\" y=\"12\" fill=\"white\"/><rect width=\"12\" height=\"12\" x=\"12\" y=\"12\" fill=\"#ff0000\"/><rect width=\"4\" height=\"16\" x=\"10\" fill=\"white\"/><rect width=\"24\" height=\"4\" y=\"10\" fill=\"white\"/></svg>",
            "gb" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"24\" fill=\"#012169\"/><rect width=\"4\" height=\"24\" x=\"10\" fill=\"white\"/><rect width=\"24\" height=\"4\" y=\"10\" fill=\"white\"/><rect width=\"2\" height=\"24\" x=\"11\" fill=\"#c8102e\"/><rect width=\"24\" height=\"2\" y=\"11\" fill=\"#c8102e\"/></svg>",
            "es" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"6\" fill=\"#c60b1e\"/><rect width=\"24\" height=\"12\" y=\"6\" fill=\"#ffc400\"/><rect width=\"24\" height=\"6\" y=\"18\" fill=\"#c60b1e\"/></svg>",
            "pt" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"10\" height=\"24\" fill=\"#006600\"/><rect width=\"14\" height=\"24\" x=\"10\" fill=\"#ff0000\"/></svg>",
            "de" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"black\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"#dd0000\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#ffcc00\"/></svg>",
            "fr" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"8\" height=\"24\" fill=\"#002395\"/><rect width=\"8\" height=\"24\" x=\"8\" fill=\"white\"/><rect width=\"8\" height=\"24\" x=\"16\" fill=\"#ed2939\"/></svg>",
            "it" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"8\" height=\"24\" fill=\"#009246\"/><rect width=\"8\" height=\"24\" x=\"8\" fill=\"white\"/><rect width=\"8\" height=\"24\" x=\"16\" fill=\"#ce2b37\"/></svg>",
            "jp" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"24\" fill=\"white\"/><circle cx=\"12\" cy=\"12\" r=\"7\" fill=\"#bc002d\"/></svg>",
            "cn" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"24\" fill=\"#de2910\"/><circle cx=\"8\" cy=\"8\" r=\"3\" fill=\"#ffde00\"/></svg>",
            "in" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"#ff9933\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"white\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#138808\"/><circle cx=\"12\" cy=\"12\" r=\"2\" fill=\"#000080\"/></svg>",
            "au" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"24\" fill=\"#012169\"/><rect width=\"4\" height=\"12\" fill=\"white\"/><rect width=\"12\" height=\"4\" fill=\"white\"/><rect width=\"2\" height=\"12\" fill=\"#c8102e\"/><rect width=\"12\" height=\"2\" fill=\"#c8102e\"/></svg>",
            "za" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"12\" height=\"12\" fill=\"#007749\"/><rect width=\"12\" height=\"12\" x=\"12\" fill=\"white\"/><rect width=\"12\" height=\"12\" y=\"12\" fill=\"white\"/><rect width=\"12\" height=\"12\" x=\"12\" y=\"12\" fill=\"#007749\"/><rect width=\"24\" height=\"4\" y=\"10\" fill=\"#007749\"/></svg>",
            "ru" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"8\" fill=\"white\"/><rect width=\"24\" height=\"8\" y=\"8\" fill=\"#0039a6\"/><rect width=\"24\" height=\"8\" y=\"16\" fill=\"#d52b1e\"/></svg>",
            "il" => $"<svg width=\"{size}\" height=\"{size}\" viewBox=\"0 0 24 24\" style=\"border-radius:50%;overflow:hidden;vertical-align:middle\"><rect width=\"24\" height=\"16\" y=\"4\" fill=\"white\"/><rect width=\"24\" height=\"4\" fill=\"#0038b8\"/><rect width=\"24\" height=\"4\" y=\"20\" fill=\"#0038b8\"/><rect width=\"4\" height=\"16\" y=\"4\" fill=\"#0038b8\" transform=\"rotate(0)\"/></svg>",
            _ => null
        };

        if (svg is not null)
            return new MarkupString(svg);

        // Upper-casing is required here because CountryFlagEmoji counts offsets from 'A', and a
        // lower-case letter would land outside the regional-indicator range. The span uses font
        // size size - 2, so 18 gives 16px, and how the emoji looks depends on the viewer's font.
        var emoji = CountryFlagEmoji(code.ToUpperInvariant());
        return new MarkupString($"<span style=\"display:inline-block;width:{size}px;height:{size}px;line-height:{size}px;text-align:center;font-size:{size - 2}px;vertical-align:middle\">{emoji}</span>");
    }

    /// <summary>
    /// Builds a flag emoji from two Unicode regional indicator symbols, which fonts with flag
    /// support render as a single flag. It expects a non-null string of exactly two upper-case A–Z
    /// characters, and GetCountryFlagSvg passes only two-character, upper-cased codes.
    /// </summary>
    public static string CountryFlagEmoji(string code)
    {
        // Any other length returns a white flag followed by variation selector 16, which requests
        // emoji rather than text presentation.
        if (code.Length != 2) return "🏳\uFE0F";
        // 127462 is U+1F1E6, regional indicator A, so each letter's offset from 'A' (65) selects
        // its indicator. Example: "BR" gives 127462 + 66 - 65 = 127463 and 127462 + 82 - 65 =
        // 127479, that is U+1F1E7 and U+1F1F7. ConvertFromUtf32 returns a surrogate pair for each
        // one, so the result is four UTF-16 chars long.
        return char.ConvertFromUtf32(127462 + code[0] - 65) + char.ConvertFromUtf32(127462 + code[1] - 65);
    }
}
