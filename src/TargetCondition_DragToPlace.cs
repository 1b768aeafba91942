/*
 * A drag-to-place target: Start forces the trigger kind to OnTriggerEnter, overriding the
 * Inspector value, TargetCondition fires the done event immediately, and the effect hooks only
 * log.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class TargetCondition_DragToPlace : TargetConditionBase
{
    private void Start()
    {
        effectTriggerEnum = EEffectTriggerEnum.OnTriggerEnter;
    }
    public override void TargetCondition()
    {
        event_TargetDone.Invoke();
    }

    public override void TargetEffects_Start()
    {
        Debug.Log("TargetEffects_Start");
    }

    public override void TargetEffects_Stop()
    {
        Debug.Log("TargetEffects_Stop");
    }
}
