/*
 * Holds visual-effect prefab references on a scene singleton and exposes them through static
 * properties, so callers never look up the instance themselves. Every static getter reads a
 * serialized field of Instance at call time. Name lookups work differently: FindByName and both
 * FindByNames overloads search only the separate items list. A prefab assigned to a named field
 * but missing from that list cannot be found by name. Lookups skip empty list slots and match
 * names exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Brimedor
{
    public class EffectRegistry : Singleton<EffectRegistry>
    {
        // Update Length to reflect the number of vfx
        public const int Length = 44;

        /// <summary>
        /// Source for every name lookup, filled in the inspector; it may hold empty slots, which
        /// the finders' predicates skip, and FindAll returns matches in this list's order.
        /// </summary>
        [SerializeField]
        private List<GameObject> items;

        /// <summary>
        /// Each named field is a direct prefab reference set in the inspector and read by its
        /// matching static property; an unassigned one compares equal to null through Unity's
        /// overloaded equality.
        /// </summary>
        [SerializeField]
        private GameObject burnloop;
        [SerializeField]
        private GameObject chillloop;
        [SerializeField]
        private GameObject dragonfirebreath;
        [SerializeField]
        private GameObject electrocuteskeleton;
        [SerializeField]
        private GameObject emitrootstest;
        [SerializeField]
        private GameObject enragewolfshout;
        [SerializeField]
        private GameObject explosionsmall;
        [SerializeField]
        private GameObject fallingmeteor;
        [SerializeField]
        private GameObject fireaoe;
        [SerializeField]
        private GameObject freezeaoe;
        [SerializeField]
        private GameObject freezeloop;
        [SerializeField]
        private GameObject freezeloopend;
        [SerializeField]
        private GameObject frostbreath;
        [SerializeField]
        private GameObject genericmarker3x3;
        [SerializeField]
        private GameObject genericmarkeraoe;
        [SerializeField]
        private GameObject hasteloop;
        [SerializeField]
        private GameObject healthregen;
        [SerializeField]
        private GameObject impactfire;
        [SerializeField]
        private GameObject impactfrost;
        [SerializeField]
        private GameObject impactregular;
        [SerializeField]
        private GameObject invulnerable;
        [SerializeField]
        private GameObject lightningstrike;
        [SerializeField]
        private GameObject lightningstrikepreview;
        [SerializeField]
        private GameObject markerfire3x3;
        [SerializeField]
        private GameObject markerfreeze3x3;
        [SerializeField]
        private GameObject markerlightning1x1;
        [SerializeField]
        private GameObject markernaturelane;
        [SerializeField]
        private GameObject mojopickupeffect;
        [SerializeField]
        private GameObject placeholderloop;
        [SerializeField]
        private GameObject placeholderoneshot;
        [SerializeField]
        private GameObject rockaoe;
        [SerializeField]
        private GameObject rockstun;
        [SerializeField]
        private GameObject rootaoe;
        [SerializeField]
        private GameObject rootbuffloop;
        [SerializeField]
        private GameObject shieldfriendlyloop;
        [SerializeField]
        private GameObject shieldhostileloop;
        [SerializeField]
        private GameObject shieldloop;
        [SerializeField]
        private GameObject shieldmaidengroundburst;
        [SerializeField]
        private GameObject shieldmaidenimpact;
        [SerializeField]
        private GameObject shieldmaidenshieldpulse;
        [SerializeField]
        private GameObject spellrootlane;
        [SerializeField]
        private GameObject stunloop;
        [SerializeField]
        private GameObject wolfeyeglow;
        [SerializeField]
        private GameObject wolfrage;

        /// <summary>
        /// Returns the registry's own list object, not a copy, so adding or removing through it
        /// changes what the finders search.
        /// </summary>
        public static List<GameObject> Items { get { return Instance.items; } }
        
        /// <summary>
        /// These getters go through Instance on every call, so they read whatever is assigned on
        /// the live registry at that moment rather than a cached reference.
        /// </summary>
        public static GameObject BurnLoop { get { return Instance.burnloop; } }
        public static GameObject ChillLoop { get { return Instance.chillloop; } }
        public static GameObject DragonFirebreath { get { return Instance.dragonfirebreath; } }
        public static GameObject ElectrocuteSkeleton { get { return Instance.electrocuteskeleton; } }
        public static GameObject EmitRootsTest { get { return Instance.emitrootstest; } }
        public static GameObject EnrageWolfShout { get { return Instance.enragewolfshout; } }
        public static GameObject ExplosionSmall { get { return Instance.explosionsmall; } }
        public static GameObject FallingMeteor { get { return Instance.fallingmeteor; } }
        public static GameObject FireAoe { get { return Instance.fireaoe; } }
        public static GameObject FreezeAoe { get { return Instance.freezeaoe; } }
        public static GameObject FreezeLoop { get { return Instance.freezeloop; } }
        public static GameObject FreezeLoopEnd { get { return Instance.freezeloopend; } }
        public static GameObject FrostBreath { get { return Instance.frostbreath; } }
        public static GameObject GenericMarker3x3 { get { return Instance.genericmarker3x3; } }
        public static GameObject GenericMarkerAoe { get { return Instance.genericmarkeraoe; } }
        public static GameObject HasteLoop { get { return Instance.hasteloop; } }
        public static GameObject HealthRegen { get { return Instance.healthregen; } }
        public static GameObject ImpactFire { get { return Instance.impactfire; } }
        public static GameObject ImpactFrost { get { return Instance.impactfrost; } }
        public static GameObject ImpactRegular { get { return Instance.impactregular; } }
        public static GameObject Invulnerable { get { return Instance.invulnerable; } }
        public static GameObject LightningStrike { get { return Instance.lightningstrike; } }
        public static GameObject LightningStrikePreview { get { return Instance.lightningstrikepreview; } }
        public static GameObject MarkerFire3x3 { get { return Instance.markerfire3x3; } }
        public static GameObject MarkerFreeze3x3 { get { return Instance.markerfreeze3x3; } }
        public static GameObject MarkerLightning1x1 { get { return Instance.markerlightning1x1; } }
        public static GameObject MarkerNatureLane { get { return Instance.markernaturelane; } }
        public static GameObject MojoPickupEffect { get { return Instance.mojopickupeffect; } }
        public static GameObject PlaceholderLoop { get { return Instance.placeholderloop; } }
        public static GameObject PlaceholderOneShot { get { return Instance.placeholderoneshot; } }
        public static GameObject RockAoe { get { return Instance.rockaoe; } }
        public static GameObject RockStun { get { return Instance.rockstun; } }
        public static GameObject RootAoe { get { return Instance.rootaoe; } }
        public static GameObject RootBuffLoop { get { return Instance.rootbuffloop; } }
        public static GameObject ShieldFriendlyLoop { get { return Instance.shieldfriendlyloop; } }
        public static GameObject ShieldHostileLoop { get { return Instance.shieldhostileloop; } }
        public static GameObject ShieldLoop { get { return Instance.shieldloop; } }
        public static GameObject ShieldmaidenGroundBurst { get { return Instance.shieldmaidengroundburst; } }
        public static GameObject ShieldmaidenImpact { get { return Instance.shieldmaidenimpact; } }
        public static GameObject ShieldmaidenShieldPulse { get { return Instance.shieldmaidenshieldpulse; } }
        public static GameObject SpellRootLane { get { return Instance.spellrootlane; } }
        public static GameObject StunLoop { get { return Instance.stunloop; } }
        public static GameObject WolfEyeGlow { get { return Instance.wolfeyeglow; } }
        public static GameObject WolfRage { get { return Instance.wolfrage; } }

        /// <summary>
        /// Nothing to set up here: all data comes from serialized fields, and every lookup reads
        /// them on demand.
        /// </summary>
        protected override void Initialize()
        {
        }

        public static GameObject FindByName(string name)
        {
            // The null test uses Unity's overloaded equality, so destroyed prefab references are
            // passed over as well; the name test is exact and case-sensitive, so "FireAoe" does
            // not match an object named "fireaoe".
            return Items.FindFirstOrDefault(effect => effect != null && effect.name == name);
        }

        public static List<GameObject> FindByNames(params string[] names)
        {
            // Null or empty input yields null rather than an empty list, so callers must check for
            // null; a non-empty argument that matches nothing still comes back as an empty list
            // from FindAll.
            if (names == null || names.Length == 0)
            {
                return null;
            }
            // Results follow the order of the registry list, not of the arguments, and each slot
            // appears at most once: names {"B", "A", "A"} against items [A, null, B] give [A, B].
            // Contains here is the LINQ extension on the array.
            return Items.FindAll(effect => effect != null && names.Contains(effect.name));
        }

        /// <summary>
        /// Same search for callers holding a List, with List.Contains doing the membership test and
        /// the same null return for null or empty input.
        /// </summary>
        public static List<GameObject> FindByNames(List<string> names)
        {
            if (names == null || names.Count == 0)
            {
                return null;
            }
            return Items.FindAll(effect => effect != null && names.Contains(effect.name));
        }
    }

}
