/*
 * Exposes the inspector-assigned map trigger through ICampLevelViewRef as an ITriggerController.
 */
using UnityEngine;

public class CampLevelViewRefMB : BaseLevelViewRefMB, ICampLevelViewRef
{
    [SerializeField] private TriggerController _mapTriggerRef;
    public ITriggerController MapTrigger => _mapTriggerRef;
}
