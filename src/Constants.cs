public class Constants
{
    // The game's store page; the id must be the one the game is published under.
    public string RateUrl = "https://play.google.com/store/apps/details?id=com.company.game";
}
