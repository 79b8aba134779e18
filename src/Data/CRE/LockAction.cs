namespace Sage.Data.CRE
{
    /// <summary>
    /// The lock a scan takes on the rows it reads.
    /// </summary>
    public enum LockAction
    {
        NONE
    }
}
