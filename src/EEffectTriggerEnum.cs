/// <summary>
/// When a goal's effect is triggered.
/// </summary>
public enum EEffectTriggerEnum
{
    OnTriggerEnter
}
