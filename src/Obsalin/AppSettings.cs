/*
 * Holds the configuration values as read/write properties, each backed by a private field with no
 * validation, so whatever a caller assigns is stored unchanged. The constructor sets the defaults:
 * empty username and password, phone-only saving off, and each of the three interval pairs (list,
 * next page, detail) set to 1 as minimum and 5 as maximum. PhoneFormat, FilterPhoneInitial and
 * FilterUrls instead start as the values returned by Module1.SERT for the given string and number
 * arguments.
 */
namespace Obsalin;

/// <summary>
///     Config Variable
/// </summary>
public class AppSettings
{
     
    public AppSettings()
    {
        PhoneFormat = global::Module1.SERT("", 901291137);
        FilterPhoneInitial = global::Module1.SERT("꧇꧍꧀꧍꧂꧍꧄꧍꧃", 605923830);
        Username = "";
        Password = "";
        IsSaveOnlyHasPhone = false;
        // Nothing here keeps a minimum at or below its maximum, so code that reads a pair must not
        // assume that order if a caller assigns these later.
        IntervalListMin = 1;
        IntervalListMax = 5;
        IntervalNextPageMin = 1;
        IntervalNextPageMax = 5;
        IntervalDetailMin = 1;
        IntervalDetailMax = 5;
        FilterUrls = global::Module1.SERT("", 1082290470);
    }

    /// <summary>
    /// The fields are read and written only through their matching properties, so a property and
    /// its field always hold the same value.
    /// </summary>
    private string phoneFormat;
    public string PhoneFormat
    {
        get => phoneFormat;
        set => phoneFormat = value;
    }
    private string filterPhoneInitial;

    public string FilterPhoneInitial
    {
        get => filterPhoneInitial;
        set => filterPhoneInitial = value;
    }

    private string username;

    public string Username
    {
        get => username;
        set => username = value;
    }

    private string password;

    public string Password
    {
        get => password;
        set => password = value;
    }

    private bool isSaveOnlyHasPhone;

    public bool IsSaveOnlyHasPhone
    {
        get => isSaveOnlyHasPhone;
        set => isSaveOnlyHasPhone = value;
    }

    private int intervalListMin;

    public int IntervalListMin
    {
        get => intervalListMin;
        set => intervalListMin = value;
    }

    private int intervalListMax;

    public int IntervalListMax
    {
        get => intervalListMax;
        set => intervalListMax = value;
    }

    private int intervalNextPageMin;

    public int IntervalNextPageMin
    {
        get => intervalNextPageMin;
        set => intervalNextPageMin = value;
    }

    private int intervalNextPageMax;

    public int IntervalNextPageMax
    {
        get => intervalNextPageMax;
        set => intervalNextPageMax = value;
    }

    private int intervalDetailMin;

    public int IntervalDetailMin
    {
        get => intervalDetailMin;
        set => intervalDetailMin = value;
    }

    private int intervalDetailMax;

    public int IntervalDetailMax
    {
        get => intervalDetailMax;
        set => intervalDetailMax = value;
    }
    private string filterUrls;

    public string FilterUrls
    {
        get => filterUrls;
        set => filterUrls = value;
    }
}
