/*
 * Adds extra skins to the game's Bandit2Body character as a BepInEx plugin, building each skin at
 * runtime from an asset bundle embedded in the assembly. Awake binds the config toggles. Start
 * then loads the bundle, queues BodyCatalogInit for when the body catalog is ready, hooks
 * Language.LoadStrings so the skins' name tokens get display text, and swaps the shader on the
 * bundle's skin materials. BodyCatalogInit picks one of two sets of skin builders by the accessory
 * toggle and calls each builder whose own toggle is on, while SkinDef.Awake is suppressed. Each
 * builder fills a new SkinDef, appends it to the model's skin controller and writes the grown
 * array back into BodyCatalog.skins, logging failures instead of throwing.
 */
using BepInEx;
using BepInEx.Logging;
using MonoMod.RuntimeDetour;
using MonoMod.RuntimeDetour.HookGen;
using RoR2;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering;

namespace UESTrooperBanditSkin
{
    /// <summary>
    /// BepInEx registers the class under this GUID, display name and version and attaches it as a
    /// Unity component, so Unity's Awake and then Start drive all the setup below.
    /// </summary>
    [BepInPlugin("com.alriVia.UESTrooperBanditSkin", "UES Trooper Bandit Skin", "1.2.1")]
    public class UESTrooperBanditSkinPlugin : BaseUnityPlugin
    {
        // Enabling Accessory
        public static BepInEx.Configuration.ConfigEntry<bool> enableAccessory
        {
            // Read only inside BodyCatalogInit. True selects the builders whose names end in CE,
            // which put Ears.mesh on renderer 0; false selects the plain builders. The two sets
            // are never both added in one run.
            get;
            set;
        }
        // Enabling Normal Skin
        public static BepInEx.Configuration.ConfigEntry<bool> enableDefaultSkin
        {
            // Like the other per-skin toggles except Candy, this is checked in both branches of
            // BodyCatalogInit. It governs the plain UES builder when the accessory toggle is off
            // and the UES CE builder when it is on.
            get;
            set;
        }
        // Enabling Frontier Skin
        public static BepInEx.Configuration.ConfigEntry<bool> enableFrontierSkin
        {
            get;
            set;
        }
        // Enabling Arid Skin
        public static BepInEx.Configuration.ConfigEntry<bool> enableAridSkin
        {
            get;
            set;
        }
        // Enabling GAR Skin
        public static BepInEx.Configuration.ConfigEntry<bool> enableGARSkin
        {
            get;
            set;
        }
        // Enabling EDF Skin
        public static BepInEx.Configuration.ConfigEntry<bool> enableEDFSkin
        {
            get;
            set;
        }
        // Enabling Doppel Commando Skin
        public static BepInEx.Configuration.ConfigEntry<bool> enableDoppelCommandoSkin
        {
            get;
            set;
        }
        // Enabling Doppel Hunter Skin
        public static BepInEx.Configuration.ConfigEntry<bool> enableDoppelHunterSkin
        {
            get;
            set;
        }
        // Enabling Doppel Engineer Skin
        public static BepInEx.Configuration.ConfigEntry<bool> enableDoppelEngineerSkin
        {
            get;
            set;
        }
        // Enabling Desperado Skin
        public static BepInEx.Configuration.ConfigEntry<bool> enableDesperadoSkin
        {
            get;
            set;
        }
        // Enabling (REDACTED) Skin
        public static BepInEx.Configuration.ConfigEntry<bool> enableCandySkin
        {
            // Checked only in the accessory branch of BodyCatalogInit, because the Candy skin has
            // only a CE builder. With the accessory toggle false this value changes nothing, even
            // though it defaults to true.
            get;
            set;
        }

        /// <summary>
        /// Assigned in Awake to the live plugin component. It is static so that the static hooks
        /// and builders can reach the plugin's logger through InstanceLogger.
        /// </summary>
        internal static UESTrooperBanditSkinPlugin Instance
        {
            get;
            private set;
        }

        /// <summary>
        /// Yields null until Awake has set Instance. Every logging call in the builders goes
        /// through this, and those run only after Awake has finished.
        /// </summary>
        internal static ManualLogSource InstanceLogger => Instance?.Logger;
        /// <summary>
        /// Loaded once in Start from the embedded resource and kept for the life of the class.
        /// ReplaceShaders and every builder read materials, meshes and icons through it, so it must
        /// be set before either of them runs.
        /// </summary>
        private static AssetBundle assetBundle;
        /// <summary>
        /// Holds the ten materials that ReplaceShaders loaded and re-shaded, in load order. It is
        /// static and never cleared, so these references stay alive as long as the class is loaded.
        /// </summary>
        private static readonly List<Material> materialsWithRoRShader = new List<Material>();

        /// <summary>
        /// Unity calls Start after Awake, so the config entries and Instance already exist when the
        /// catalog callback below is queued and later reads them.
        /// </summary>
        private void Start()
        {
            // The manifest resource name is the project's default namespace followed by the
            // embedded file's name. GetManifestResourceStream returns null when no resource
            // matches that name.
            using (System.IO.Stream assetBundleStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("UESTrooperBanditSkin.alriviauestrooperbanditskin"))
            {
                assetBundle = AssetBundle.LoadFromStream(assetBundleStream);
            }
            // Skin building waits until the body catalog is available, because every builder finds
            // Bandit2Body through BodyCatalog.FindBodyPrefab and BodyCatalog.FindBodyIndex.
            BodyCatalog.availability.CallWhenAvailable(BodyCatalogInit);
            // Installs LanguageLoadStrings as a detour on Language.LoadStrings, which is found by
            // name through reflection. The hook is never removed here, so every later string load
            // also receives the skin names.
            HookEndpointManager.Add(typeof(Language).GetMethod("LoadStrings"), new Action<Action<Language>, Language>(LanguageLoadStrings));
            // Runs after the bundle has loaded, since every material it changes is read from
            // assetBundle.
            ReplaceShaders();
        }
        /// <summary>
        /// Unity calls Awake before Start. This method binds all eleven config entries so that
        /// their values exist by the time BodyCatalogInit reads them.
        /// </summary>
        private void Awake()
        {
            // Set first, so InstanceLogger has a target for anything that logs from here on.
            Instance = this;
            // Config Options
            enableAccessory = base.Config.Bind<bool>("Enable Something Dumb", "It is a reference to a controversy of a certain popular game", false, "False) Disable / True) Enable");
            // Each Bind call takes section, key, default value and description. Several entries
            // share the same key text but sit in different sections, so each one is still a
            // separate setting. Every per-skin toggle defaults to true, while the accessory toggle
            // bound just above defaults to false.
            enableDefaultSkin = base.Config.Bind<bool>("Enable UES (Default) Skin", "Decides if the skin will be selectable in game", true, "False) Disable / True) Enable");
            enableFrontierSkin = base.Config.Bind<bool>("Enable UES Frontier Skin", "Decides if the skin will be selectable in game", true, "False) Disable / True) Enable");
            enableAridSkin = base.Config.Bind<bool>("Enable UES Arid Skin", "Decides if the skin will be selectable in game", true, "False) Disable / True) Enable");
            enableGARSkin = base.Config.Bind<bool>("Enable GAR Skin", "Decides if the skin will be selectable in game", true, "False) Disable / True) Enable");
            enableEDFSkin = base.Config.Bind<bool>("Enable EDF Skin", "Decides if the skin will be selectable in game", true, "False) Disable / True) Enable");
            enableDoppelCommandoSkin = base.Config.Bind<bool>("Enable Doppel Commando Skin", "Decides if the skin will be selectable in game", true, "False) Disable / True) Enable");
            enableDoppelHunterSkin = base.Config.Bind<bool>("Enable Doppel Hunter Skin", "Decides if the skin will be selectable in game", true, "False) Disable / True) Enable");
            enableDoppelEngineerSkin = base.Config.Bind<bool>("Enable Doppel Engineer Skin", "Decides if the skin will be selectable in game", true, "False) Disable / True) Enable");
            enableDesperadoSkin = base.Config.Bind<bool>("Enable Desperado Skin", "Decides if the skin will be selectable in game", true, "False) Disable / True) Enable");
            // This is the value BodyCatalogInit reads for the only builder that has no plain-set
            // counterpart.
            enableCandySkin = base.Config.Bind<bool>("Enable (REDACTED) Skin", "Decides if the skin will be selectable in game (Requires the dumb thing to be enabled)", true, "False) Disable / True) Enable");
        }
        /// <summary>
        /// Loads each of the ten skin materials from the bundle and assigns it the shader named
        /// Hopoo Games/Deferred/Standard, which Shader.Find looks up at runtime among the game's
        /// loaded shaders. The results are collected into materialsWithRoRShader.
        /// </summary>
        private static void ReplaceShaders()
        {
            // One call per material path that the builders use: plain, Frontier, Arid, GAR, EDF,
            // Commando, Hunter, Engineer, Desperado and Candy, all with the same shader name.
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/bandit/UES Trooper/Materials/matUESTrooper.mat", "Hopoo Games/Deferred/Standard"));
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/bandit/UES Trooper/Materials/matUESTrooperFrontier.mat", "Hopoo Games/Deferred/Standard"));
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/bandit/UES Trooper/Materials/matUESTrooperArid.mat", "Hopoo Games/Deferred/Standard"));
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/bandit/UES Trooper/Materials/matUESTrooperGAR.mat", "Hopoo Games/Deferred/Standard"));
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/bandit/UES Trooper/Materials/matUESTrooperEDF.mat", "Hopoo Games/Deferred/Standard"));
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/bandit/UES Trooper/Materials/matUESTrooperCommando.mat", "Hopoo Games/Deferred/Standard"));
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/bandit/UES Trooper/Materials/matUESTrooperHunter.mat", "Hopoo Games/Deferred/Standard"));
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/bandit/UES Trooper/Materials/matUESTrooperEngineer.mat", "Hopoo Games/Deferred/Standard"));
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat", "Hopoo Games/Deferred/Standard"));
            materialsWithRoRShader.Add(LoadMaterialWithReplacedShader("Assets/bandit/UES Trooper/Materials/matUESTrooperCandy.mat", "Hopoo Games/Deferred/Standard"));
        }
        /// <summary>
        /// Loads one material by its bundle path, overwrites its shader in place and returns that
        /// same material object. A path that does not match makes LoadAsset return null, and the
        /// shader assignment on the next line then throws a NullReferenceException into Start.
        /// </summary>
        private static Material LoadMaterialWithReplacedShader(string materialPath, string shaderName)
        {
            Material material = assetBundle.LoadAsset<Material>(materialPath);
            // Shader.Find returns null when no shader of that name is loaded, and that null is
            // assigned as it is.
            material.shader = Shader.Find(shaderName);
            return material;
        }
        /// <summary>
        /// Detour for Language.LoadStrings. It runs the game's own loading through orig, then
        /// stores display text under each token that the builders use as nameToken. Nine tokens
        /// cover the plain set and ten cover the CE set, the extra one being Candy. Because the
        /// strings are written after orig returns, they override anything the load put under the
        /// same tokens.
        /// </summary>
        private static void LanguageLoadStrings(Action<Language> orig, Language self)
        {
            orig.Invoke(self); // call LoadStrings first b/c we aren't checking which language we're changing strings in
            // Original Skinned Bandit
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITSKINDEF_NAME", "UES");
            // Plain-set tokens, one per plain builder. Each must equal that builder's nameToken
            // character for character, or the skin's token and these names will not meet.
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITFRONTIERSKINDEF_NAME", "UES - Frontier");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITARIDSKINDEF_NAME", "UES - Arid");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITGARSKINDEF_NAME", "GAR");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITEDFSKINDEF_NAME", "EDF");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITCOMMANDOSKINDEF_NAME", "Doppel - Commando");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITHUNTERSKINDEF_NAME", "Doppel - Hunter");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITENGINEERSKINDEF_NAME", "Doppel - Engineer");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITDESPERADOSKINDEF_NAME", "Desperado");


            // ACCESSORY - Original Skinned Bandit
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITCESKINDEF_NAME", "UES");
            // CE-set tokens. Their display names repeat the plain ones, because only one of the
            // two sets is ever added to the body, chosen by the accessory toggle.
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITFRONTIERCESKINDEF_NAME", "UES - Frontier");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITARIDCESKINDEF_NAME", "UES - Arid");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITGARCESKINDEF_NAME", "GAR");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITEDFCESKINDEF_NAME", "EDF");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITCOMMANDOCESKINDEF_NAME", "Doppel - Commando");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITHUNTERCESKINDEF_NAME", "Doppel - Hunter");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITENGINEERCESKINDEF_NAME", "Doppel - Engineer");
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITDESPERADOCESKINDEF_NAME", "Desperado");
            // Only the CE set has a Candy token, matching the single Candy builder.
            self.SetStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITCANDYCESKINDEF_NAME", "Candy");

        }

        /// <summary>
        /// Stands in for SkinDef.Awake while BodyCatalogInit runs. It never calls orig, so the
        /// game's Awake body is skipped for every SkinDef that awakens in that window, including
        /// each one created by ScriptableObject.CreateInstance in the builders, which Unity awakens
        /// immediately on creation.
        /// </summary>
        private static void Nothing(Action<SkinDef> orig, SkinDef  self)
        {
        }
        /// <summary>
        /// Called when the body catalog becomes available. All skin building happens between adding
        /// and removing the Nothing hook, so each new SkinDef holds only its field defaults until a
        /// builder fills it in. Between the two hook calls exactly one branch runs, selected by
        /// enableAccessory.
        /// </summary>
        private static void BodyCatalogInit()
        {
            // SkinDef.Awake is non-public, so the lookup needs Instance together with NonPublic.
            // The MethodInfo is kept so the same method can be unhooked at the end.
            MethodInfo origMethod = typeof(SkinDef).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic);
            HookEndpointManager.Add(origMethod, new Action<Action<SkinDef>, SkinDef>(Nothing));
            // The two ifs are complementary: with the accessory toggle false only the plain
            // builders run, and with it true only the CE builders run. Each builder appends to the
            // end of the skin array, so this call order is the order the skins appear. For
            // example, with all nine plain toggles on and the controller holding n skins, UES
            // lands at index n and Desperado at n+8.
            if (!enableAccessory.Value)
            {
                if (enableDefaultSkin.Value) AddBandit2BodyUESTrooperBanditSkinDefSkin();
                if (enableFrontierSkin.Value) AddBandit2BodyUESTrooperBanditFrontierSkinDefSkin();
                if (enableAridSkin.Value) AddBandit2BodyUESTrooperBanditAridSkinDefSkin();
                if (enableGARSkin.Value) AddBandit2BodyUESTrooperBanditGARSkinDefSkin();
                if (enableEDFSkin.Value) AddBandit2BodyUESTrooperBanditEDFSkinDefSkin();
                if (enableDoppelCommandoSkin.Value) AddBandit2BodyUESTrooperBanditCommandoSkinDefSkin();
                if (enableDoppelHunterSkin.Value) AddBandit2BodyUESTrooperBanditHunterSkinDefSkin();
                if (enableDoppelEngineerSkin.Value) AddBandit2BodyUESTrooperBanditEngineerSkinDefSkin();
                if (enableDesperadoSkin.Value) AddBandit2BodyUESTrooperBanditDesperadoSkinDefSkin();
            }
            // With the accessory toggle on, up to ten builders run. If all are enabled and the
            // controller started with n skins, the last one, Candy, ends up at index n+9; with
            // Frontier off, Arid moves up to n+1.
            if (enableAccessory.Value)
            {
                if (enableDefaultSkin.Value) AddBandit2BodyUESTrooperBanditCESkinDefSkin();
                if (enableFrontierSkin.Value) AddBandit2BodyUESTrooperBanditFrontierCESkinDefSkin();
                if (enableAridSkin.Value) AddBandit2BodyUESTrooperBanditAridCESkinDefSkin();
                if (enableGARSkin.Value) AddBandit2BodyUESTrooperBanditGARCESkinDefSkin();
                if (enableEDFSkin.Value) AddBandit2BodyUESTrooperBanditEDFCESkinDefSkin();
                if (enableDoppelCommandoSkin.Value) AddBandit2BodyUESTrooperBanditCommandoCESkinDefSkin();
                if (enableDoppelHunterSkin.Value) AddBandit2BodyUESTrooperBanditHunterCESkinDefSkin();
                if (enableDoppelEngineerSkin.Value) AddBandit2BodyUESTrooperBanditEngineerCESkinDefSkin();
                if (enableDesperadoSkin.Value) AddBandit2BodyUESTrooperBanditDesperadoCESkinDefSkin();
                // Candy is the only toggle consulted in just one branch.
                if (enableCandySkin.Value) AddBandit2BodyUESTrooperBanditCandyCESkinDefSkin();
            }

            // Removes the detour after every builder has returned. Each builder wraps its work in
            // its own try/catch, so a failing skin does not skip this line. SkinDef objects that
            // awaken after this point run their normal Awake again.
            HookEndpointManager.Remove(origMethod, new Action<Action<SkinDef>, SkinDef>(Nothing));
        }

        //ENABLE DEFAULT SKIN
        private static void AddBandit2BodyUESTrooperBanditSkinDefSkin()
        {
            // Builds the plain UES skin. Every builder follows the same steps: find the
            // Bandit2Body prefab and its model, collect the model's renderers, fill a fresh
            // SkinDef field by field, then append it to the skin controller and to the body
            // catalog. Each field that can fail is set inside TryCatchThrow, so a failure is
            // reported under that field's label.
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditSkinDef";
            // Everything that can throw is inside this try, so no exception leaves the method. A
            // failure before the append steps at the end leaves the controller's skin array
            // exactly as it was.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                // The model is reached through the prefab's ModelLocator. If the prefab has no
                // ModelLocator, or no prefab is found, the next lines throw a
                // NullReferenceException outside any TryCatchThrow. The failure log then shows
                // that exception's own message in the field line.
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Passing true includes renderers on inactive children. The indices used below, 0
                // through 7, assume at least eight renderers in the order Unity returns them for
                // this model. A shorter array throws IndexOutOfRangeException inside the Renderer
                // Infos step, which is reported under that label.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    // Icon and mesh paths use backslashes and the SkinMods folder, while material
                    // paths use forward slashes and the bandit folder. Each string must match the
                    // asset's name in the bundle exactly. A miss makes LoadAsset return null
                    // rather than throw, so the field is left null without any log line.
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditSkinDefIcon.png");
                });
                // name is the object name, also used in the failure log. nameToken is the key that
                // LanguageLoadStrings gives display text.
                skin.name = skinName;
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITSKINDEF_NAME";
                // rootObject is the model GameObject whose renderers are listed below, tying the
                // skin to that hierarchy.
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // Index 1 is the controller's second skin at the time this runs. Builders only
                    // append, so index 1 stays the same original skin for every builder in the
                    // batch. For example, after three skins are added to a controller of 4, index
                    // 1 still holds the original second entry. A controller with fewer than two
                    // skins throws here, which is logged under Base Skins.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    // No unlockable is attached to this skin.
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    // Empty arrays rather than null for the three list fields this skin does not
                    // use: game object activations here, and minion and projectile ghost
                    // replacements further down. Code that walks these lists then sees zero
                    // entries.
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Four renderers get the UES material with shadow casting on and
                    // ignoreOverlays false: indices 4, 7, 5 and 2. These are the same renderers
                    // that receive the Spas12, RSH-12, M9Bayonet and TrooperBody meshes below.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooper.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooper.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooper.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooper.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Lists all eight renderers. Renderers 4, 7, 5 and 2 get meshes from the
                    // bundle. Renderers 0, 1, 3 and 6 are listed with a null mesh instead of being
                    // left out. In the CE builders renderer 0 receives Ears.mesh, and in the
                    // Desperado builders renderer 1 receives an emblem mesh.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // Array.Resize allocates a new array one element longer, copies the old entries
                // into it and stores it back into the controller's field through ref. For example,
                // 4 skins become 5 slots: indices 0 to 3 keep their entries and index 4 is null.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                // The new skin goes into the last slot, the one Resize just added.
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The catalog keeps its own per-body skin array, and after Resize it still points
                // at the old, shorter array. Assigning the controller's new array here makes both
                // refer to the same array object that holds the new skin.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // Three log lines are written: which skin failed on which body, the label passed
                // to TryCatchThrow (or the raw message when the failure came from outside one),
                // and the original exception carried as InnerException.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                // InnerException is null when the exception did not pass through TryCatchThrow, so
                // in that case this line has no inner exception to show.
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the Frontier skin. It uses the same renderer and mesh layout as the plain UES
        /// skin and differs only in its icon, name, token and the Frontier material.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditFrontierSkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            // This becomes SkinDef.name and also appears in the failure message if this builder
            // fails.
            string skinName = "UESTrooperBanditFrontierSkinDef";
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Collected again on each call. The builders share no state except the bundle and
                // the controller's skin array, which grows by one with each successful call.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditFrontierSkinDefIcon.png");
                });
                skin.name = skinName;
                // Must equal the Frontier plain-set token in LanguageLoadStrings, where it is
                // given the text UES - Frontier.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITFRONTIERSKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // Read before this builder appends, and appending never changes index 1, so
                    // the base is the same skin as the plain builder's.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Every entry loads the same Frontier material path, so all four renderers
                    // share one material asset.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperFrontier.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperFrontier.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperFrontier.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperFrontier.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // The mesh list matches the plain builder's entry for entry. A change in the
                    // model's renderer layout therefore has to be repeated in every builder.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // After this call skinController.skins is a new array. The previous array object
                // is no longer held by the controller, only by anything else that kept a reference
                // to it.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // FindBodyIndex returns a BodyIndex value, which is cast to int to index the
                // catalog's per-body array.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // A failure in any field means the SkinDef was created but never appended, so this
                // skin is simply absent from the list while later builders still run.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the Arid variant. Only the icon, skinName, token and material path differ from
        /// the plain skin.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditAridSkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditAridSkinDef";
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                // GetComponent returns null when the prefab lacks a ModelLocator. The
                // modelTransform access on the next line would then throw, and that exception is
                // logged by the outer catch.
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Holds the model's Renderer components, which are indexed directly when building
                // both the renderer info list and the mesh list.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditAridSkinDefIcon.png");
                });
                skin.name = skinName;
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITARIDSKINDEF_NAME";
                skin.rootObject = model;
                // The base skin is the controller's entry at index 1, the same one every builder
                // in this class uses.
                TryCatchThrow("Base Skins", () =>
                {
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // ShadowCastingMode.On is Unity's standard shadow setting for these renderers.
                    // ignoreOverlays is left false for all of them.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperArid.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperArid.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperArid.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperArid.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Renderers 4, 7, 5 and 2 get bundle meshes. The four null entries cover the
                    // remaining renderers of the eight-renderer layout.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // Resize copies the existing SkinDef references into the longer array, so earlier
                // skins, including the ones added by builders that ran before this one, keep their
                // positions.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The same array instance is now held by both the controller and the catalog.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // Logging uses InstanceLogger, which is set by the time the catalog callback runs,
                // because Awake runs before Start queues it.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the GAR variant on the same eight-renderer layout. Only the icon, name, token and
        /// the GAR material change.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditGARSkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditGARSkinDef";
            // A failing step here does not stop BodyCatalogInit from going on to the EDF builder
            // and the rest.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // The indices below are positions in this array, not names. If the model's
                // hierarchy order changes, the same numbers point at different parts.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditGARSkinDefIcon.png");
                });
                skin.name = skinName;
                // The token text is GAR, as set in LanguageLoadStrings.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITGARSKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // If index 1 is missing, the IndexOutOfRangeException is wrapped with the
                    // label Base Skins and rethrown to the catch at the end of this method.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Four entries, each pairing one renderer with the GAR material; the order of
                    // entries here does not follow the renderer indices.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperGAR.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperGAR.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperGAR.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperGAR.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Mesh entries for all eight renderer slots, four of them null.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // For example, if the plain, Frontier and Arid builders already ran on a
                // controller that started with 4 skins, the array is 7 long here, and this makes
                // it 8 with GAR at index 7.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // Without this write, the catalog's array for Bandit2Body would still end at the
                // previous skin.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // The warning names the skin by skinName, so it identifies which of the twenty
                // builders failed.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the EDF variant. Only the icon, name, token and EDF material differ from the
        /// plain skin.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditEDFSkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditEDFSkinDef";
            // The local values bodyName and skinName sit outside the try so the catch block can
            // use them in its messages.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Renderers on inactive children are included, so a part that starts hidden still
                // has an index here.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditEDFSkinDefIcon.png");
                });
                skin.name = skinName;
                // The token is given the display text EDF in LanguageLoadStrings.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITEDFSKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // The base skin is the original second skin of the controller.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // All four entries point at the EDF material path, so one LoadAsset lookup per
                    // entry returns that material for renderers 4, 7, 5 and 2.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEDF.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEDF.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEDF.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEDF.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // The same four meshes as the other plain builders, with null for renderers 0,
                    // 1, 3 and 6.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // Each builder resizes independently, so the array grows by exactly one per
                // successful builder; a failed builder adds nothing.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The catalog write happens last, so the catalog never sees an array with an empty
                // final slot.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // This follows the same three-line report as the other builders, with EDF's
                // skinName.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the Doppel - Commando variant, which matches the plain skin's layout apart from
        /// its icon, name, token and Commando material.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditCommandoSkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditCommandoSkinDef";
            // Nothing inside this try depends on the other builders having succeeded; each looks
            // up the prefab again from scratch.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // At least eight renderers must be present for indices 0 through 7 below.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditCommandoSkinDefIcon.png");
                });
                skin.name = skinName;
                // In LanguageLoadStrings this token reads Doppel - Commando.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITCOMMANDOSKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // Wrapped in TryCatchThrow, so a too-short skin array is reported with the
                    // label Base Skins rather than as a bare index error.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    // With no unlockable attached, nothing gates this skin.
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Renderers 4, 7, 5 and 2 get the Commando material, the same four that get
                    // bundle meshes below.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCommando.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCommando.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCommando.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCommando.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // The mesh list is identical to the other plain builders; only the material
                    // above makes this skin different.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    // An empty array means this skin carries no minion skin replacements.
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    // Likewise, there are no projectile ghost replacements.
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // The new length is the old length plus one. For example, 7 existing skins give an
                // 8-element array whose last index, 7, is filled next.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // FindBodyIndex is called on the same prefab that FindBodyPrefab returned, so the
                // catalog slot written is Bandit2Body's.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // Warnings and the error go to this plugin's BepInEx log source.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the Doppel - Hunter variant, differing from the plain skin only in its icon,
        /// name, token and Hunter material.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditHunterSkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditHunterSkinDef";
            // If anything in this try throws, the rest is skipped, including the append, and the
            // catch only logs.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Collected from the model, not from a spawned body, so the skin refers to
                // renderers on the prefab's model hierarchy.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditHunterSkinDefIcon.png");
                });
                skin.name = skinName;
                // Display text for this token is Doppel - Hunter.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITHUNTERSKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // A one-element base list, holding index 1 of the controller's skins.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    // No unlockable is attached.
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Four renderer infos, all using the Hunter material with shadows on.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperHunter.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperHunter.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperHunter.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperHunter.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Renderer 2 gets TrooperBody.mesh, and 4, 7 and 5 get Spas12, RSH-12 and
                    // M9Bayonet respectively.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // Hunter's index in the final list depends on how many enabled builders ran before
                // it, counting only successful ones.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // After this write the catalog and controller agree on the skin list for
                // Bandit2Body.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // The logged skinName is UESTrooperBanditHunterSkinDef, which tells this failure
                // apart from the CE Hunter one.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the Doppel - Engineer variant on the plain layout, with its own icon, name, token
        /// and Engineer material.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditEngineerSkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditEngineerSkinDef";
            // Failures are caught and logged here, so BodyCatalogInit moves on to the Desperado
            // builder either way.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Index order comes from GetComponentsInChildren, which walks the model's
                // hierarchy.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditEngineerSkinDefIcon.png");
                });
                skin.name = skinName;
                // LanguageLoadStrings maps this token to Doppel - Engineer.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITENGINEERSKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // The base is read from the controller as it stands now. Earlier appends sit
                    // at higher indices and leave index 1 alone.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Same four renderers as the other plain builders, with the Engineer material.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEngineer.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEngineer.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEngineer.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEngineer.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Eight mesh entries, one per renderer index from 0 to 7.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // For example, with all plain toggles on and n starting skins, Engineer is the
                // eighth builder, so this grows the array from n+7 to n+8 and Engineer lands at
                // index n+7.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The catalog slot is overwritten with the controller's current array.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // If the icon step failed, the field line reads Icon; if the mesh step failed, it
                // reads Mesh Replacements.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the Desperado variant. Unlike the other plain builders, it also gives renderer 1
        /// the Desperado material and TrooperEmblemDesperado.mesh, so five renderers get materials
        /// instead of four.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditDesperadoSkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditDesperadoSkinDef";
            // As in the other builders, this try holds every step from the prefab lookup to the
            // catalog write.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Renderer 1 is used here in addition to 4, 7, 5 and 2, so its index must also be
                // valid for this model.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditDesperadoSkinDefIcon.png");
                });
                skin.name = skinName;
                // The token is given the text Desperado.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITDESPERADOSKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // The base skin is shared with every other builder.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Five entries: renderers 4, 7, 5 and 2 as in the other plain skins, plus
                    // renderer 1, all with the Desperado material.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[1],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Renderer 1 gets TrooperEmblemDesperado.mesh here instead of null, matching
                    // the extra renderer info above. Renderers 0, 3 and 6 stay null.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperEmblemDesperado.mesh"),
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // With all nine plain toggles on, this is the last plain builder, so a controller
                // that started with n skins ends at n+9 entries.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // This is the final catalog write of the plain branch when Desperado is enabled.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // A failure here leaves the earlier plain skins in place, because they were
                // appended by their own calls.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }

        //ENABLE ACCESSORY TRUE
        private static void AddBandit2BodyUESTrooperBanditCESkinDefSkin()
        {
            // Builds the UES skin for the accessory set. It matches the plain UES skin except that
            // renderer 0 gets Ears.mesh and a UES material entry.
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditCESkinDef";
            // This runs only when the accessory toggle is true, so its skin never sits alongside
            // the plain UES skin.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Renderer 0 is used in this set, so the array must hold index 0 as well as 2, 4,
                // 5 and 7.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    // Icon paths for the CE set carry CE in the file name.
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditCESkinDefIcon.png");
                });
                skin.name = skinName;
                // The CE token reads UES, the same text as the plain token.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITCESKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // The base skin is the same index 1 entry used by the plain builders.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Five entries in the order 4, 7, 5, 0, 2. Renderer 0, which gets Ears.mesh
                    // below, also gets the UES material here.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooper.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooper.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooper.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooper.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[0],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooper.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    }
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Renderer 0 gets Ears.mesh, which is where this set differs from the plain
                    // builders; renderers 1, 3 and 6 stay null.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Ears.mesh"),
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // With the accessory toggle on, this is the first builder called, so its skin
                // lands at the first new index if UES is enabled.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The catalog entry is replaced, exactly as in the plain builders.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // skinName here ends in CESkinDef, which separates this failure from the plain UES
                // one in the log.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the Frontier skin for the accessory set: the Frontier material on five renderers,
        /// including renderer 0 with Ears.mesh.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditFrontierCESkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditFrontierCESkinDef";
            // This runs only if both the accessory toggle and the Frontier toggle are true.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Renderers 0, 2, 4, 5 and 7 are read from this array.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditFrontierCESkinDefIcon.png");
                });
                skin.name = skinName;
                // Display text UES - Frontier, shared with the plain Frontier token.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITFRONTIERCESKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // The base skin is the controller's second entry.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Renderer 0 comes last here (4, 7, 5, 2, 0), unlike the plain CE builder's 4,
                    // 7, 5, 0, 2. Both give the same renderer-to-material pairs.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperFrontier.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperFrontier.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperFrontier.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperFrontier.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperFrontier.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[0],
                    }
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Same meshes as the UES CE builder: Ears on renderer 0 and null on renderers
                    // 1, 3 and 6.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Ears.mesh"),
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // For example, if the UES CE skin was added first to a controller of 4, this grows
                // the array from 5 to 6 and Frontier CE takes index 5.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The catalog now lists Frontier CE after whatever was appended before it.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // Failures are logged with the CE skinName.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the Arid skin for the accessory set, with the Arid material on renderers 4, 7, 5,
        /// 2 and 0.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditAridCESkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditAridCESkinDef";
            // Called only in the accessory branch of BodyCatalogInit.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Inactive renderers count toward the indices, so a hidden part still shifts the
                // numbering.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditAridCESkinDefIcon.png");
                });
                skin.name = skinName;
                // The token text is UES - Arid.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITARIDCESKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // Index 1 is read from the current array; the CE skins appended so far sit at
                    // higher indices.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Five material entries, in the same order as the Frontier CE builder.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperArid.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperArid.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperArid.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperArid.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperArid.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[0],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Ears.mesh on renderer 0 marks this as a CE skin; the other meshes match the
                    // plain Arid skin.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Ears.mesh"),
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // The array length grows by one here whether or not earlier CE builders succeeded;
                // only this builder's own success matters.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The catalog's array now includes Arid CE.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // The field line shows which TryCatchThrow label failed, for example Renderer
                // Infos when an index is out of range.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the GAR skin for the accessory set, with the GAR material on five renderers and
        /// Ears.mesh on renderer 0.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditGARCESkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditGARCESkinDef";
            // The try covers everything from the prefab lookup to the catalog write.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // At least eight renderers are needed, since indices 0 to 7 are all referenced
                // below.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditGARCESkinDefIcon.png");
                });
                skin.name = skinName;
                // This CE token also reads GAR.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITGARCESKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // The base skin is unchanged from every other builder.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Five renderer infos in the order 4, 7, 5, 2, 0, all with the GAR material.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperGAR.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperGAR.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperGAR.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperGAR.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperGAR.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[0],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Renderer 0 gets Ears.mesh; renderers 1, 3 and 6 get null.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Ears.mesh"),
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // Growth by one per builder means each enabled and successful CE builder adds
                // exactly one skin.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // Catalog and controller now share the array that contains GAR CE.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // The log names UESTrooperBanditGARCESkinDef on failure.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the EDF skin for the accessory set: the EDF material on renderers 4, 7, 5, 2 and
        /// 0, and Ears.mesh on renderer 0.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditEDFCESkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditEDFCESkinDef";
            // This builder's exceptions stay inside this method.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // The renderer array is taken from the model found through the ModelLocator.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditEDFCESkinDefIcon.png");
                });
                skin.name = skinName;
                // The display text is EDF, the same as the plain EDF token.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITEDFCESKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // A base skin array of length one.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // All five entries use the EDF material path.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEDF.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEDF.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEDF.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEDF.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEDF.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[0],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // These are the shared CE meshes; only the material differs from the other CE
                    // builders.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Ears.mesh"),
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // For example, if the four earlier CE builders all succeeded on a controller of 4,
                // this grows the array from 8 to 9 and EDF CE takes index 8.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The catalog's Bandit2Body entry is replaced with the grown array.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // The report format is the same as in the other builders, under EDF CE's skinName.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the Doppel - Commando skin for the accessory set, with the Commando material on
        /// five renderers.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditCommandoCESkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditCommandoCESkinDef";
            // Runs only when both the accessory and Doppel Commando toggles are true.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Renderer indices follow the order GetComponentsInChildren returns them.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditCommandoCESkinDefIcon.png");
                });
                skin.name = skinName;
                // This token shares the text Doppel - Commando with its plain counterpart.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITCOMMANDOCESKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // Uses the same base skin as every other builder.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Renderer 0 receives the Commando material along with renderers 4, 7, 5 and
                    // 2.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCommando.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCommando.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCommando.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCommando.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCommando.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[0],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Ears.mesh again goes on renderer 0.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Ears.mesh"),
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // The array gains one slot for this skin.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The catalog is brought into line with the controller.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // A failure here does not undo the CE skins already added.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the Doppel - Hunter skin for the accessory set, with the Hunter material on five
        /// renderers and Ears.mesh on renderer 0.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditHunterCESkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditHunterCESkinDef";
            // Any exception from here on is logged, and the skin is skipped.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Indices 0, 2, 4, 5 and 7 are used for both materials and meshes.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditHunterCESkinDefIcon.png");
                });
                skin.name = skinName;
                // The display text is Doppel - Hunter.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITHUNTERCESKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // The base skin is the controller's index 1 entry.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Five entries with the Hunter material, ending with renderer 0.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperHunter.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperHunter.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperHunter.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperHunter.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperHunter.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[0],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // The CE mesh list: four weapon and body meshes plus Ears on renderer 0.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Ears.mesh"),
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // For example, with all CE toggles on and n starting skins, Hunter CE is the
                // seventh builder, so the array goes from n+6 to n+7 entries.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The catalog entry now ends with Hunter CE.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // Logged under UESTrooperBanditHunterCESkinDef.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }

        /// <summary>
        /// Builds the Doppel - Engineer skin for the accessory set, with the Engineer material on
        /// renderers 4, 7, 5, 2 and 0.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditEngineerCESkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditEngineerCESkinDef";
            // Runs only in the accessory branch, and only with the Engineer toggle on.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // The same eight-renderer layout is assumed as in every other builder.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditEngineerCESkinDefIcon.png");
                });
                skin.name = skinName;
                // This token reads Doppel - Engineer.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITENGINEERCESKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // The base skin is shared by all builders.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // All five entries use the Engineer material path.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEngineer.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEngineer.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEngineer.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEngineer.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperEngineer.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[0],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Renderer 0 gets Ears.mesh; renderers 1, 3 and 6 remain null.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Ears.mesh"),
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // One more slot is added for Engineer CE.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The catalog's array is replaced with the controller's.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // A failure is logged, and BodyCatalogInit continues with the Desperado CE
                // builder.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }
        /// <summary>
        /// Builds the Desperado skin for the accessory set. It combines both extras: renderer 0
        /// gets Ears.mesh and renderer 1 gets TrooperEmblemDesperado.mesh, so six renderers get the
        /// Desperado material.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditDesperadoCESkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditDesperadoCESkinDef";
            // This runs only with both the accessory and Desperado toggles on.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Renderers 0 and 1 are both used here, along with 2, 4, 5 and 7.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditDesperadoCESkinDefIcon.png");
                });
                skin.name = skinName;
                // The display text is Desperado.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITDESPERADOCESKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // The base skin is the controller's second entry.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Six entries in the order 4, 7, 5, 2, 1, 0, the most of any builder, all
                    // using the Desperado material.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[1],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperDesperado.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[0],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // Renderer 0 gets Ears.mesh and renderer 1 gets TrooperEmblemDesperado.mesh.
                    // Only renderers 3 and 6 stay null here.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Ears.mesh"),
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperEmblemDesperado.mesh"),
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // For example, with all CE toggles on and n starting skins, this is the ninth
                // builder, so the array grows to n+9 and Desperado CE takes index n+8.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // The catalog now includes Desperado CE.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // Logged under UESTrooperBanditDesperadoCESkinDef.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }

        /// <summary>
        /// Builds the Candy skin, which exists only in the accessory set. It uses the Candy
        /// material on renderers 4, 7, 5, 0 and 2 and Ears.mesh on renderer 0.
        /// </summary>
        private static void AddBandit2BodyUESTrooperBanditCandyCESkinDefSkin()
        {
            string bodyName = "Bandit2Body";
            string skinName = "UESTrooperBanditCandyCESkinDef";
            // Reached only when the accessory toggle and enableCandySkin are both true.
            try
            {
                // Get modelSkinController
                GameObject bodyPrefab = BodyCatalog.FindBodyPrefab(bodyName);
                ModelLocator modelLocator = bodyPrefab.GetComponent<ModelLocator>();
                GameObject model = modelLocator.modelTransform.gameObject;
                ModelSkinController skinController = model.GetComponent<ModelSkinController>();

                // Renderer indices 0, 2, 4, 5 and 7 must exist in this array.
                Renderer[] rendererInfos = model.GetComponentsInChildren<Renderer>(true);

                // New Skin
                SkinDef skin = ScriptableObject.CreateInstance<SkinDef>();

                // Setup skin
                TryCatchThrow("Icon", () =>
                {
                    skin.icon = assetBundle.LoadAsset<Sprite>("Assets\\SkinMods\\UESTrooperBanditSkin\\Icons\\UESTrooperBanditCandyCESkinDefIcon.png");
                });
                skin.name = skinName;
                // This token is given the text Candy, and only the CE set defines it.
                skin.nameToken = "ALRIVIA_SKIN_UESTROOPERBANDITCANDYCESKINDEF_NAME";
                skin.rootObject = model;
                TryCatchThrow("Base Skins", () =>
                {
                    // The base skin is the same as every other builder's.
                    skin.baseSkins = new SkinDef[] {
                        skinController.skins[1]
                    };
                });
                TryCatchThrow("Unlockable Name", () =>
                {
                    skin.unlockableDef = null;
                });
                TryCatchThrow("Game Object Activations", () =>
                {
                    skin.gameObjectActivations = Array.Empty<SkinDef.GameObjectActivation>();
                });
                TryCatchThrow("Renderer Infos", () =>
                {
                    // Five entries in the same order as the UES CE builder (4, 7, 5, 0, 2), all
                    // using the Candy material path.
                    skin.rendererInfos = new CharacterModel.RendererInfo[] {
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCandy.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[4],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCandy.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[7],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCandy.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[5],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCandy.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[0],
                    },
                    new CharacterModel.RendererInfo
                    {
                        defaultMaterial = assetBundle.LoadAsset<Material>("Assets/bandit/UES Trooper/Materials/matUESTrooperCandy.mat"),
                        defaultShadowCastingMode = ShadowCastingMode.On,
                        ignoreOverlays = false,
                        renderer = rendererInfos[2],
                    },
                    };
                });
                TryCatchThrow("Mesh Replacements", () =>
                {
                    // The standard CE mesh list, with Ears on renderer 0.
                    skin.meshReplacements = new SkinDef.MeshReplacement[] {
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Spas12.mesh"),
                        renderer = rendererInfos[4],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\RSH-12.mesh"),
                        renderer = rendererInfos[7],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\M9Bayonet.mesh"),
                        renderer = rendererInfos[5],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\Ears.mesh"),
                        renderer = rendererInfos[0],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[1],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = assetBundle.LoadAsset<Mesh>("Assets\\SkinMods\\UESTrooperBanditSkin\\Meshes\\TrooperBody.mesh"),
                        renderer = rendererInfos[2],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[3],
                    },
                    new SkinDef.MeshReplacement
                    {
                        mesh = null,
                        renderer = rendererInfos[6],
                    },
                    };
                });
                TryCatchThrow("Minion Skin Replacements", () =>
                {
                    skin.minionSkinReplacements = Array.Empty<SkinDef.MinionSkinReplacement>();
                });
                TryCatchThrow("Projectile Ghost Replacements", () =>
                {
                    skin.projectileGhostReplacements = Array.Empty<SkinDef.ProjectileGhostReplacement>();
                });

                // As the last builder in the accessory branch, with all ten enabled on a
                // controller of n, this makes the array n+10 long.
                Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
                skinController.skins[skinController.skins.Length - 1] = skin;
                // This is the final catalog write of the accessory branch.
                BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            }
            catch (Exception e)
            {
                // A failure leaves every earlier CE skin in place.
                InstanceLogger.LogWarning("Failed to add \"" + skinName + "\" skin to \"" + bodyName + "\"");
                InstanceLogger.LogWarning("Field causing issue: " + e.Message);
                InstanceLogger.LogError(e.InnerException);
            }
        }

        /// <summary>
        /// Runs action and, if it throws, throws a new Exception whose Message is the label and
        /// whose InnerException is the original. The builders' catch blocks depend on this shape:
        /// they print Message as the failing field and log InnerException as the error. A null
        /// action does nothing, because of the ?. call.
        /// </summary>
        private static void TryCatchThrow(string message, Action action)
        {
            try
            {
                action?.Invoke();
            }
            catch (Exception e)
            {
                // The original exception, with its stack trace, is kept as InnerException, so
                // wrapping loses no detail.
                throw new Exception(message, e);
            }
        }
    }

}
