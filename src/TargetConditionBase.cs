/*
 * Abstract base for a target: subclasses supply the condition check and effect start and stop, and
 * share the trigger kind, done event and counting flag.
 */
using UnityEngine;
using UnityEngine.Events;


public abstract class TargetConditionBase : MonoBehaviour
{
    [Header("Effect to trigger")]
    public EEffectTriggerEnum effectTriggerEnum;
    public UnityEvent event_TargetDone;
    public bool countTarget = true;

    public abstract void TargetCondition();
    public abstract void TargetEffects_Start();
    public abstract void TargetEffects_Stop();

}
