/// <summary>
/// User-facing status texts, the same as TFC1.Constants_TFC with the login message.
/// </summary>
public class Constants
{
    public static string SIGNUP_LOGGING_IN = "Logging in...";
    public static string PLACE_YOUR_CHIPS = "Place your chips";
    public static string NO_MORE_PLAY = "No More Play";
    public static string NOT_ENOUGH_POINTS = "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT";
    public static string MAX_LIMIT_REACHED = "Maximum bet limit reached";
    internal static string BET_ACCEPTED = "Your bet have been accepted";
    internal static string BET_NOT_ACCEPTED = "Your bet have not been accepted";
    public static string YOU_WIN = "YOU WIN";
    public static string TICKET_SAVED = "YOUR BET HAS BEEN ACCEPTED WITH ID: ";
    public static string TICKET_SAVED_FAILED = "FAILED TO SAVE BET";
    public static string TICKET_CANCEL_FAILED = "TICKET CANCEL FAILED";
    public static string INVALID_CLAIM = "INVALID CLAIM";
    public static string TICKET_CANCELED = "TICKET CANCELED";
    public static string TICKET_CLAIMED = "TICKET CLAIM SUCCESSFULL";
    public static string ALL_TICKETS_CLAIMED = "ALL TICKETS CLAIMED";
    public static string LAST_CHANCE = "LAST CHANCE";
}

/// <summary>
/// The card game's status texts: the same as Constants, with the message after a lost round.
/// </summary>
public class Constants_AB
{
    public static string GOOD_LUCK_NEXT = "Good luck next time";
    public static string PLACE_YOUR_CHIPS = "Place your chips";
    public static string NO_MORE_PLAY = "No More Play";
    public static string NOT_ENOUGH_POINTS = "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT";
    public static string MAX_LIMIT_REACHED = "Maximum bet limit reached";
    internal static string BET_ACCEPTED = "Your bet have been accepted";
    internal static string BET_NOT_ACCEPTED = "Your bet have not been accepted";
    public static string YOU_WIN = "YOU WIN";
    public static string TICKET_SAVED = "YOUR BET HAS BEEN ACCEPTED WITH ID: ";
    public static string TICKET_SAVED_FAILED = "FAILED TO SAVE BET";
    public static string TICKET_CANCEL_FAILED = "TICKET CANCEL FAILED";
    public static string INVALID_CLAIM = "INVALID CLAIM";
    public static string TICKET_CANCELED = "TICKET CANCELED";
    public static string TICKET_CLAIMED = "TICKET CLAIM SUCCESSFULL";
    public static string ALL_TICKETS_CLAIMED = "ALL TICKETS CLAIMED";
    public static string LAST_CHANCE = "LAST CHANCE";
}
