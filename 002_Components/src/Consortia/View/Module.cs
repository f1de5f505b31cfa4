namespace Consortia.View
{
    /// <summary>The part of the guild overview a ConsortiaView model is for.</summary>
    public enum Module
    {
        Main,
        ReviewApply,
        Log,
        Members,
        ModifyNotice,
    }
}
