/*
 * Names three actions on a quest: New, Completed and Check.
 */
namespace Scripts.Quests
{
    public enum QuestAction
    {
        New,
        Completed,
        Check
    }
}
