/*
 * Extends the base level view references with one map trigger controller.
 */
using UnityEngine;

public interface ICampLevelViewRef : IBaseLevelViewRef {
	ITriggerController MapTrigger{  get;}
}
