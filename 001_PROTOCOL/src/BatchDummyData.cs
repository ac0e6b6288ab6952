public class BatchDummyData
{
    public long             i64PartyPID;
    public long             i64FriendPID;

    public BatchDummyData() { }

    /// <summary>
    /// Resets both IDs to 0, the same values a newly constructed instance has.
    /// </summary>
    public void Init()
    {
        i64PartyPID = 0;
        i64FriendPID = 0;
    }
}
