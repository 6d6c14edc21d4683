using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// The messages the physics engine would send, for the script's events; nothing collides
    /// unless an event says so. WHO is a pad number (that pad's player's character), botN (the Nth
    /// bot player's character, HostGame.Player), droneN (the Nth drone the horde sent,
    /// BotWatch.Drones) or the name of a level object (such as Ball):
    ///   300:hit:1:2:Head:12[:Point]  the item in pad 1's player's hand (its fist when empty) strikes
    ///                         WHO 2's body part Head (a CharacterBodyLocation) at 12 m/s, with the
    ///                         blade's Edge or Point when one is named (moving into the blade), else
    ///                         with its body (moving at WHO); the part may be an item WHO holds
    ///                         (Shield), and on a level object it is the child of that name (the
    ///                         object itself when empty)
    ///   300:fall:2            WHO 2 falls into the level's death zone
    ///   300:coin:1            WHO 1 touches every coin lying in the level
    ///   300:enter:1:NAME      WHO 1 enters the trigger of the level object NAME and is put inside
    ///                         it; it leaves the trigger it entered before (and comes back out to
    ///                         where it was when that is the same one)
    /// Touching sends the trigger a message for each collider of the body and of the items in its
    /// hands. A character's feet touch the level's floor when it spawns.
    /// </summary>
    public static class PhysicsScene
    {
        static readonly Dictionary<GameObject, KeyValuePair<GameObject, Vector3>> Inside = new Dictionary<GameObject, KeyValuePair<GameObject, Vector3>>();

        public static void Do(string[] parts)
        {
            ICharacterController character;
            var body = Body(parts[2], out character);
            if (body == null)
            {
                return;
            }
            var name = Name(parts[2]);
            if (parts[1] == "hit")
            {
                Hit(character, name, parts[3], parts[4], float.Parse(parts[5], System.Globalization.CultureInfo.InvariantCulture), parts.Length > 6 ? parts[6] : null);
            }
            else if (parts[1] == "fall")
            {
                Console.WriteLine("host: " + name + " falls into the death zone");
                Touch(Object.FindObjectOfType<DeathZoneController>().DeathTrigger.gameObject, body, character, "OnTriggerEnter");
            }
            else if (parts[1] == "coin")
            {
                var coins = Object.FindObjectsOfType<GoldCoinViewRef>();
                Console.WriteLine("host: " + name + " touches " + coins.Length + " coins");
                foreach (var coin in coins)
                {
                    Touch(coin.Trigger.gameObject, body, character, "OnTriggerEnter");
                }
            }
            else
            {
                Enter(body, character, name, parts[3]);
            }
        }

        /// <summary>
        /// The body of WHO, with its character when it is one; null, printed, when there is none.
        /// </summary>
        static GameObject Body(string who, out ICharacterController character)
        {
            character = null;
            GameObject body;
            if (who.StartsWith("drone"))
            {
                int n;
                var drones = BotWatch.Drones;
                body = int.TryParse(who.Substring(5), out n) && n >= 1 && n <= drones.Count && drones[n - 1] != null ? drones[n - 1].gameObject : null;
            }
            else if (HostGame.NamesPlayer(who))
            {
                var player = HostGame.Player(who);
                character = player == null ? null : player.Character;
                body = character == null ? null : character.MyGameObject;
            }
            else
            {
                body = LevelObject(who);
            }
            if (body == null)
            {
                Console.WriteLine("host: " + (HostGame.NamesPlayer(who) ? HostGame.NoCharacter(who) : "no " + who + " in the level"));
            }
            return body;
        }

        /// <summary>
        /// A pad's or bot's player as the host prints players ("player 0"), anything else as named.
        /// </summary>
        static string Name(string who)
        {
            var player = HostGame.NamesPlayer(who) ? HostGame.Player(who) : null;
            return player == null ? who : "player " + player.Id;
        }

        static void Hit(ICharacterController striker, string strikerName, string who, string part, float speed, string blade)
        {
            ICharacterController target;
            var body = Body(who, out target);
            if (body == null)
            {
                return;
            }
            var struck = Part(body, target, part);
            if (striker == null || struck == null)
            {
                Console.WriteLine("host: " + (striker == null ? strikerName + " has no hand to strike with" : "no " + part + " on " + Name(who) + " to strike"));
                return;
            }
            var item = striker.ItemRight;
            var colliders = item.MyGameObject.GetComponent<WeaponColliderManagerMB>();
            var with = blade == "Edge" ? colliders.EdgeColliders.FirstOrDefault() : blade == "Point" ? colliders.PointColliders.FirstOrDefault() : null;
            var direction = with != null ? -with.transform.forward : (struck.transform.position - item.MyTransform.position).normalized;
            if (direction == Vector3.zero)
            {
                direction = Vector3.forward;
            }
            if (struck.GetComponentInParent<CharacterViewRef>() == null)
            {
                PlayWatch.WatchObject(struck.gameObject);
            }
            Console.WriteLine("host: " + strikerName + "'s " + item.MyItemType + (with == null ? "" : " " + blade) + " strikes " + Name(who) + (part == "" ? "" : "'s " + part) + " at " + speed + " m/s");
            item.MyGameObject.SendMessage("OnCollisionEnter", Collision(struck, direction * speed, with));
            if (item.MyGameObject.GetComponent<ConfigurableJoint>() != null)
            {
                Console.WriteLine("host: " + strikerName + "'s " + item.MyItemType + " cuts into " + Name(who) + "'s " + part);
            }
        }

        /// <summary>
        /// What the physics engine hands the striking collider: the body and collider hit, the
        /// speed and one contact.
        /// </summary>
        public static Collision Collision(Collider struck, Vector3 velocity, Collider with = null)
        {
            return new Collision
            {
                collider = struck,
                rigidbody = struck.GetComponentInParent<Rigidbody>(),
                relativeVelocity = velocity,
                contacts = new[] { new ContactPoint { point = struck.transform.position, normal = velocity.normalized, thisCollider = with, otherCollider = struck } },
            };
        }

        /// <summary>
        /// The collider of the body part, of the item the character holds, or of the child of
        /// that name.
        /// </summary>
        static Collider Part(GameObject body, ICharacterController character, string part)
        {
            Transform struck = null;
            var locations = body.GetComponentInChildren<CharacterBodyLocationViewRefMB>();
            if (locations != null)
            {
                BodyParts(locations).TryGetValue(part, out struck);
            }
            var item = character == null ? null : Held(character).FirstOrDefault(x => x.MyItemType.ToString() == part);
            struck = struck ?? (item != null ? item.MyTransform : part == "" ? body.transform : body.GetComponentsInChildren<Transform>().FirstOrDefault(x => x.name == part));
            return struck == null ? null : struck.GetComponent<Collider>();
        }

        /// <summary>
        /// The body parts by the names of CharacterBodyLocation.
        /// </summary>
        public static Dictionary<string, Transform> BodyParts(CharacterBodyLocationViewRefMB parts)
        {
            return new Dictionary<string, Transform>
            {
                { "Head", parts.HeadParent }, { "Torso", parts.TorsoParent },
                { "ArmRightUpper", parts.RUpperArmParent }, { "ArmRightLower", parts.RLowerArmParent },
                { "ArmLeftUpper", parts.LUpperArmParent }, { "ArmLeftLower", parts.LLowerArmParent },
                { "LegRightUpper", parts.RUpperLegParent }, { "LegRightLower", parts.RLowerLegParent },
                { "LegLeftUpper", parts.LUpperLegParent }, { "LegLeftLower", parts.LLowerLegParent },
            };
        }

        static IEnumerable<IUsableItemController> Held(ICharacterController character)
        {
            return new[] { character.ItemRight, character.ItemLeft }.Where(x => x != null).Distinct();
        }

        /// <summary>
        /// The level object the level's view names so (its property: Ball, GoalLeft, MapTrigger,
        /// FlagDelivery, ColorChangeTriggerBlue...), else the active object of that name.
        /// </summary>
        static GameObject LevelObject(string name)
        {
            var view = Object.FindObjectOfType<BaseLevelViewRefMB>();
            var property = view == null ? null : view.GetType().GetProperty(name);
            var named = property == null ? null : property.GetValue(view) as Component;
            return named != null ? named.gameObject : GameObject.Find(name);
        }

        static void Enter(GameObject body, ICharacterController character, string name, string triggerName)
        {
            var target = LevelObject(triggerName);
            var trigger = target == null ? null : target.GetComponentInChildren<TriggerController>();
            if (trigger == null)
            {
                Console.WriteLine("host: no trigger named " + triggerName);
                return;
            }
            Console.WriteLine("host: " + name + " enters " + triggerName);
            KeyValuePair<GameObject, Vector3> inside;
            if (Inside.TryGetValue(body, out inside) && inside.Key != null)
            {
                Touch(inside.Key, body, character, "OnTriggerExit");
                if (inside.Key == trigger.gameObject)
                {
                    body.transform.position = inside.Value;
                }
            }
            var from = body.transform.position;
            Touch(trigger.gameObject, body, character, "OnTriggerEnter");
            var box = trigger.GetComponent<BoxCollider>();
            body.transform.position = box != null ? trigger.transform.TransformPoint(box.center) : trigger.transform.position;
            Inside[body] = new KeyValuePair<GameObject, Vector3>(trigger.gameObject, from);
        }

        static void Touch(GameObject trigger, GameObject body, ICharacterController character, string message)
        {
            var colliders = body.GetComponentsInChildren<Collider>().ToList();
            if (character != null)
            {
                colliders.AddRange(Held(character).SelectMany(x => x.MyGameObject.GetComponentsInChildren<Collider>()));
            }
            foreach (var collider in colliders)
            {
                trigger.SendMessage(message, collider, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// On the character's first frame the level's floor enters its ground trigger and stays in
        /// contact with its body, facing up.
        /// </summary>
        public static void Land(ICharacterController character)
        {
            int spawned = Time.frameCount;
            IDisposable landing = null;
            landing = Locator.UnityEvents.WhenUpdate.Subscribe(x =>
            {
                if (Time.frameCount == spawned)
                {
                    return;
                }
                landing.Dispose();
                var floor = GameObject.Find(LevelScene.Floor);
                if (floor != null && character.MyGameObject != null)
                {
                    character.MyGameObject.GetComponentInChildren<CharacterGroundTrigger>().SendMessage("OnTriggerEnter", floor.GetComponent<Collider>());
                    character.MyGameObject.SendMessage("OnCollisionStay", Collision(floor.GetComponent<Collider>(), Vector3.up, character.MyGameObject.GetComponent<Collider>()));
                }
            });
        }
    }
}
