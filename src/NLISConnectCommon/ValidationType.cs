namespace NLISConnect
{
    /// <summary>
    /// What a failed validation rule gives
    /// </summary>
    public enum ValidationType
    {
        /// <summary>
        /// ValidationItem's ...Enum values are ints compared against these, so reordering changes
        /// their meaning.
        /// </summary>
        vrError,
        vrWarning,
        vrIgnore
    }
}
