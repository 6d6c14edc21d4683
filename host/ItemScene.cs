using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Items brought to a player as the editor's scenes and physics would bring them, for the
    /// script's events:
    ///   300:item:1:Sword      a Sword (any ItemType of the weapon factory) lies before pad 1's
    ///                         character (or bot1's, the first bot's) and its pickup trigger is
    ///                         touched by the character's interaction volume; Drum and Lever
    ///                         are placed in the scene as the editor places them (the lever
    ///                         wired to a sliding door); an armour piece of ResourceDumpMB
    ///                         (ArmourHead, ArmourTorso, ...) touches the character likewise
    ///   500:pull:25           the last lever placed is turned on its hinge to 25 degrees
    /// Prints what the characters take, let go of and wear, the door's moves and the drum's hits.
    /// </summary>
    public static class ItemScene
    {
        static readonly List<Func<bool>> Watches = new List<Func<bool>>();
        static readonly HashSet<ICharacterController> Watched = new HashSet<ICharacterController>();
        static readonly HashSet<Transform> Packs = new HashSet<Transform>();
        static Transform _lever;

        public static void Do(string[] parts)
        {
            if (parts[1] == "pull")
            {
                _lever.localRotation = Quaternion.Euler(float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture), 0f, 0f);
                Console.WriteLine("host: lever turned to " + parts[2] + " degrees");
                return;
            }

            var player = HostGame.Player(parts[2]);
            if (player == null || player.Character == null || player.Character.MyGameObject == null)
            {
                Console.WriteLine("host: " + HostGame.NoCharacter(parts[2]));
                return;
            }
            var character = player.Character;
            WatchCharacter(player.Id, character);
            var io = character.MyGameObject.GetComponentInChildren<CharacterIO>().GetComponent<Collider>();
            var at = character.MyTransform.position + character.MyTransform.forward;
            var name = parts[3];

            if (name.StartsWith("Armour"))
            {
                var armour = Object.Instantiate((EquipmentController)typeof(ResourceDumpMB).GetField(name).GetValue(ResourceDumpMB.Instance), at, Quaternion.identity);
                armour.SendMessage("OnTriggerEnter", io);
                Console.WriteLine("host: " + name + " touches player " + player.Id + "'s character, worn on " + armour.transform.parent.name);
                return;
            }

            GameObject item;
            if (name == "Drum" || name == "Lever")
            {
                item = Object.Instantiate(name == "Drum" ? ResourceDumpMB.Instance.DrumPrefab : ResourceDumpMB.Instance.LeverPrefab, at, Quaternion.identity);
                if (name == "Drum")
                {
                    WatchDrum(item.GetComponent<DrumViewRefMB>());
                }
                else
                {
                    _lever = item.transform;
                    WatchDoor(item.GetComponent<InputProducerViewRefMB>());
                }
                // Scene objects set themselves up in Start.
                HostGame.Run(1);
            }
            else
            {
                item = GameManager.Instance.MyWeaponFactory.GetWeapon((ItemType)Enum.Parse(typeof(ItemType), name), at).MyGameObject;
            }
            Console.WriteLine("host: " + name + " lies before player " + player.Id + "'s character, its pickup trigger touched");
            item.GetComponent<UsableItemViewRefMB>().PickupTrigger.SendMessage("OnTriggerEnter", io);
        }

        /// <summary>
        /// Each frame: the weapon packs laid out, every character from its first frame (printing
        /// what it was handed at its spawn), and the doors and drums.
        /// </summary>
        public static void Watch()
        {
            var container = Locator.WeaponContainer;
            for (int i = 0; container != null && i < container.childCount; i++)
            {
                var pack = container.GetChild(i);
                if (pack.name == "WeaponPack" && Packs.Add(pack))
                {
                    var kinds = new List<string>();
                    foreach (var weapon in pack.GetComponentsInChildren<WeaponViewRefMB>())
                    {
                        kinds.Add(weapon.ItemType.ToString());
                    }
                    Console.WriteLine("host: weapon pack at " + pack.position + ": " + string.Join(", ", kinds));
                }
            }
            var players = GameManager.Instance == null ? null : GameManager.Instance.MyPlayerManager;
            if (players != null)
            {
                foreach (var player in players.GetPlayerList())
                {
                    if (player.Character != null)
                    {
                        WatchCharacter(player.Id, player.Character);
                    }
                }
            }
            Watches.RemoveAll(watch => !watch());
        }

        static void WatchCharacter(int id, ICharacterController character)
        {
            if (!Watched.Add(character))
            {
                return;
            }
            if (character.ItemRight != null && character.ItemRight.HeldType != HeldType.Hand)
            {
                Console.WriteLine("host: player " + id + "'s character was handed " + character.ItemRight.MyItemType);
            }
            character.WhenItemSet.Subscribe(item =>
            {
                if (item.HeldType != HeldType.Hand)
                {
                    Console.WriteLine("host: player " + id + " holds " + item.MyItemType);
                }
            });
            character.WhenItemReleased.Subscribe(item => Console.WriteLine("host: player " + id + " lets go of " + item.MyItemType + ", moving at " + item.MyRigidbody.velocity));
        }

        /// <summary>
        /// The lever's receiver is a door that slides up 3 when opened.
        /// </summary>
        static void WatchDoor(InputProducerViewRefMB lever)
        {
            var door = new GameObject("SlidingDoor").AddComponent<TestSlidingDoor>();
            Placeholders.Set(door, "_openedPos", 3f);
            Placeholders.Set(lever, "_inputReceiver", door);
            float height = 0f;
            Watches.Add(() =>
            {
                if (door == null) return false;
                if (door.transform.localPosition.y != height)
                {
                    height = door.transform.localPosition.y;
                    Console.WriteLine("host: door slides to height " + height + (height > 0f ? " (open)" : " (closed)"));
                }
                return true;
            });
        }

        /// <summary>
        /// The drum sounds between 0.8 and 1.2 pitch; each hit is printed and its sound played out.
        /// </summary>
        static void WatchDrum(DrumViewRefMB view)
        {
            var hit = view.DrumHit;
            Placeholders.Set(view, "_minPitch", 0.8f);
            Placeholders.Set(view, "_maxPitch", 1.2f);
            Placeholders.Set(view, "_maxHardness", 1f);
            Watches.Add(() =>
            {
                if (hit == null) return false;
                if (hit.isPlaying)
                {
                    Console.WriteLine("host: drum sounds at pitch " + hit.pitch + ", volume " + hit.volume);
                    hit.Stop();
                }
                return true;
            });
        }
    }
}
