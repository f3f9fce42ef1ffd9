// Stand-in for the game's own code (namespace RoR2), which is not served here. Only the members
// that the plugin and the example's host part call: the body catalog and its availability, the
// model's components, skins and languages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;

namespace RoR2
{
    public enum BodyIndex
    {
        None = -1
    }

    /// <summary>
    /// Once made available, stays available: a later callback runs at once.
    /// </summary>
    public struct ResourceAvailability
    {
        private bool available;
        private Action onAvailable;

        public void CallWhenAvailable(Action callback)
        {
            if (available)
            {
                callback();
            }
            else
            {
                onAvailable += callback;
            }
        }

        public void MakeAvailable()
        {
            if (available)
            {
                return;
            }
            available = true;
            Action callbacks = onAvailable;
            onAvailable = null;
            callbacks?.Invoke();
        }
    }

    public static class BodyCatalog
    {
        public static ResourceAvailability availability;
        public static SkinDef[][] skins = Array.Empty<SkinDef[]>();
        private static GameObject[] bodyPrefabs = Array.Empty<GameObject>();

        /// <summary>
        /// The host fills the catalog here; each body's skins are its model's controller's array.
        /// </summary>
        public static void SetBodyPrefabs(GameObject[] newBodyPrefabs)
        {
            bodyPrefabs = newBodyPrefabs;
            skins = bodyPrefabs.Select(prefab => prefab.GetComponent<ModelLocator>()?.modelTransform?.gameObject.GetComponent<ModelSkinController>()?.skins ?? Array.Empty<SkinDef>()).ToArray();
        }

        public static GameObject FindBodyPrefab(string bodyName)
        {
            return Array.Find(bodyPrefabs, prefab => prefab.name == bodyName);
        }

        public static BodyIndex FindBodyIndex(GameObject bodyObject)
        {
            return (BodyIndex)Array.IndexOf(bodyPrefabs, bodyObject);
        }
    }

    public class ModelLocator : MonoBehaviour
    {
        public Transform modelTransform;
    }

    public class ModelSkinController : MonoBehaviour
    {
        public SkinDef[] skins;
    }

    public class CharacterModel : MonoBehaviour
    {
        public struct RendererInfo
        {
            public Material defaultMaterial;
            public ShadowCastingMode defaultShadowCastingMode;
            public bool ignoreOverlays;
            public Renderer renderer;
        }
    }

    public class SkinDef : ScriptableObject
    {
        public Sprite icon;
        public string nameToken;
        public GameObject rootObject;
        public SkinDef[] baseSkins;
        public UnlockableDef unlockableDef;
        public GameObjectActivation[] gameObjectActivations;
        public CharacterModel.RendererInfo[] rendererInfos;
        public MeshReplacement[] meshReplacements;
        public MinionSkinReplacement[] minionSkinReplacements;
        public ProjectileGhostReplacement[] projectileGhostReplacements;

        public struct GameObjectActivation
        {
        }

        public struct MeshReplacement
        {
            public Renderer renderer;
            public Mesh mesh;
        }

        public struct MinionSkinReplacement
        {
        }

        public struct ProjectileGhostReplacement
        {
        }

        /// <summary>
        /// The game bakes the skin here; nothing here reads a baked skin, so it is left empty. Kept
        /// out of line so that a detour of it is always reached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Awake()
        {
        }
    }

    public class UnlockableDef : ScriptableObject
    {
    }

    public class Language
    {
        private readonly Dictionary<string, string> stringsByToken = new Dictionary<string, string>();

        /// <summary>
        /// There are no language files here, so loading only starts the strings afresh.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadStrings()
        {
            stringsByToken.Clear();
        }

        public void SetStringByToken(string token, string localizedString)
        {
            stringsByToken[token] = localizedString;
        }

        /// <summary>
        /// A token with no string shows as itself.
        /// </summary>
        public string GetLocalizedStringByToken(string token)
        {
            string localizedString;
            return stringsByToken.TryGetValue(token, out localizedString) ? localizedString : token;
        }
    }
}
