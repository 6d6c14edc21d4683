/*
 * Scene references for the test level: a lever's usable-item view and one color-change trigger per
 * color, seven in all, running from magenta through purple, blue, green, yellow and orange to red.
 */
using UnityEngine;
using UnityEngine.UI;

public interface ITestLevelViewRef : IBaseLevelViewRef {
    IUsableItemViewRef LeverViewRef { get; }
    TriggerController ColorChangeTriggerMagenta { get; }
    TriggerController ColorChangeTriggerPurple { get; }
    TriggerController ColorChangeTriggerBlue { get; }
    TriggerController ColorChangeTriggerGreen { get; }
    TriggerController ColorChangeTriggerYellow { get; }
    TriggerController ColorChangeTriggerOrange { get; }
    TriggerController ColorChangeTriggerRed { get; }
}
