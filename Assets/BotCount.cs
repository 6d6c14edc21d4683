/*
 * Tracks how many AI bots are in play, from zero up to four, and keeps the on-screen count and the
 * AI player manager in step with every change. AddBot and RemoveBot take analog input values: a
 * press above the threshold changes the count by one and disarms that direction, and only a value
 * of exactly zero re-arms it, so holding the input down does not repeat. Nothing changes until
 * InputAllowed(true) has been called. When running in the editor, HandleLevelStart tops the count
 * up to a debug auto-join setting.
 */
using UnityEngine;

internal class BotCount : IBotCount
{
    private const int MaxCount = 4;
    private const float MinInputValue = 0.3f;

    public int Count { get; private set; }

    private bool _inputAllowed;
    private Task _addDebugBotsTask;

    /// <summary>
    /// Separate arm flags let add and remove presses be tracked on their own, so releasing one
    /// input does not re-arm the other.
    /// </summary>
    private bool _readyForInputAdd = true;
    private bool _readyForInputRemove = true;

    /// <summary>
    /// Add a bot.
    /// </summary>
    public void AddBot(float value)
    {
        if (_inputAllowed)
        {
            // For example, a value of 0.5 with Count at 3 adds the fourth bot and disarms adding.
            // Further 0.5 values do nothing until a 0 arrives. Values above 0 but at most 0.3
            // neither add nor re-arm.
            if (_readyForInputAdd && value > MinInputValue && Count < MaxCount)
            {
                Count++;

                _readyForInputAdd = false;

                SwordyCanvas.Instance.BotCountView.SetCount(Count);
                Locator.AiPlayerManager.AddBot();
            }
            else if (value == 0)
            {
                _readyForInputAdd = true;
            }
        }
    }

    /// <summary>
    /// Remove a bot.
    /// </summary>
    public void RemoveBot(float value)
    {
        if (_inputAllowed)
        {
            if (_readyForInputRemove && value > MinInputValue && Count > 0)
            {
                Count--;

                _readyForInputRemove = false;

                SwordyCanvas.Instance.BotCountView.SetCount(Count);
                Locator.AiPlayerManager.RemoveBot();
            }
            else if (value == 0)
            {
                _readyForInputRemove = true;
            }
        }
    }

    /// <summary>
    /// Reset.
    /// </summary>
    public void Reset()
    {
        Locator.AiPlayerManager.ResetAllPlayers();

        Count = 0;

        SwordyCanvas.Instance.BotCountView.SetCount(Count);
    }

    /// <summary>
    /// Input may not always be allowed, which means being unable to add more bots.
    /// </summary>
    /// <param name="value"></param>
    public void InputAllowed(bool value)
    {
        _inputAllowed = value;
    }

    public void HandleLevelStart()
    {
        if (Application.isEditor)
        {
            // With the setting at 3 and Count at 1, two bots are added. A setting at or below
            // Count gives zero or less, and nothing is added. This loop does not apply the
            // MaxCount limit.
            int remainingBots = Locator.GlobalSettings.DebugBotsAutoJoin - Count;

            if (remainingBots > 0)
            {
                for (int a = 0; a < remainingBots; a++)
                {
                    Count++;
                    SwordyCanvas.Instance.BotCountView.SetCount(Count);
                    Locator.AiPlayerManager.AddBot();
                }
            }
        }
    }
}
