/// <summary>
/// What a spa Tool does; Tool switches on it when a drag begins and ends and on a trigger.
/// </summary>
public enum ToolType
{
    Sponge,
    Towel,
    Shower,
    FaceMask,
    EyeCircleRemover,
    TanningCream,
    Bandage,
    Cucumber,
    PimplePopper,
    Tweezers,
    Steamer
}
