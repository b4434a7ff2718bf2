/// <summary>
/// The status texts of TFC1.Constants_TFC, with the login message.
/// </summary>
public class Constants : TFC1.Constants_TFC
{
    public static string SIGNUP_LOGGING_IN = "Logging in...";
}

/// <summary>
/// The status texts of TFC1.Constants_TFC, with the message after a lost round.
/// </summary>
public class Constants_AB : TFC1.Constants_TFC
{
    public static string GOOD_LUCK_NEXT = "Good luck next time";
}
