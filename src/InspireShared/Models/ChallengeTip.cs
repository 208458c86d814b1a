namespace InspireShared.Models
{
    // A tip card has the small step card's shape (the ChallengeTipCard template shows both).
    public class ChallengeTip : SmallStep
    {
    }
}
