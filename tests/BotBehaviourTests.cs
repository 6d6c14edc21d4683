/*
 * Checks the order in which the bot's behaviour tree reaches its actions. A subclass swaps each
 * tick action for one that logs its name and returns a fixed result. The test ticks the tree three
 * times, compares the log, and keeps the float parameter the tree hands the CanEvade action.
 */
using System.Collections.Generic;
using Behave.Runtime;
using Xunit;

namespace Tests
{
    public class BotBehaviourTests
    {
        /// <summary>
        /// The bot's own behaviour with its tree, as BSAgent creates it; the actions it reaches
        /// record their calls instead of driving an EnemyAgent.
        /// </summary>
        private class RecordingBot : AIPlayerBotBehavior
        {
            /// <summary>
            /// Action names in the order the tree ticked them, across all ticks.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// The tree's active float parameter as seen by the last CanEvade tick.
            /// </summary>
            public float EvadeCooldown;

            /// <summary>
            /// Both base arguments are null; none of the overridden actions below uses them.
            /// </summary>
            public RecordingBot() : base(null, null) { }

            private BehaveResult Record(string action, BehaveResult result)
            {
                Calls.Add(action);
                return result;
            }

            /// <summary>
            /// Each fixed result steers the tree: changing any Success or Failure here changes
            /// which actions follow, and so the expected list.
            /// </summary>
            public override BehaveResult TickIsWeaponCleavedAction(Tree sender) { return Record("IsWeaponCleaved", BehaveResult.Failure); }
            public override BehaveResult TickCalcDestinationUtilityAction(Tree sender) { return Record("CalcDestinationUtility", BehaveResult.Success); }
            public override BehaveResult TickCheckIncomingWeaponAction(Tree sender) { return Record("CheckIncomingWeapon", BehaveResult.Success); }
            public override BehaveResult TickEvadeAction(Tree sender) { return Record("Evade", BehaveResult.Success); }
            public override BehaveResult TickIsEvadeRunningAction(Tree sender) { return Record("IsEvadeRunning", BehaveResult.Failure); }
            public override BehaveResult TickCalcAttackStateAction(Tree sender) { return Record("CalcAttackState", BehaveResult.Success); }
            public override BehaveResult TickCheckStatePunchingAction(Tree sender) { return Record("CheckStatePunching", BehaveResult.Success); }
            public override BehaveResult TickStartPunchingAction(Tree sender) { return Record("StartPunching", BehaveResult.Success); }
            public override BehaveResult TickCheckStateGetWeaponAction(Tree sender) { return Record("CheckStateGetWeapon", BehaveResult.Failure); }

            public override BehaveResult TickCanEvadeAction(Tree sender)
            {
                EvadeCooldown = sender.ActiveFloatParameter;
                return Record("CanEvade", BehaveResult.Success);
            }
        }

        [Fact]
        public void TickingTheBotsTreeRunsItsPlanningEvadeAndAttackActions()
        {
            var bot = new RecordingBot();

            bot.TickTree();
            bot.TickTree();
            bot.TickTree();

            // The exact calls of three ticks, in order; IsWeaponCleaved appears once, and
            // StartPunching comes after the failed CheckStateGetWeapon.
            Assert.Equal(new[]
            {
                "IsWeaponCleaved",
                "CalcDestinationUtility", "CheckIncomingWeapon", "CanEvade", "Evade", "IsEvadeRunning",
                "CalcAttackState", "CheckStatePunching",
                "CheckStateGetWeapon", "StartPunching"
            }, bot.Calls);
            Assert.Equal(5f, bot.EvadeCooldown);
        }
    }
}
