/*
 * Runs the skin plugin the way the host does. Each test builds Bandit2Body with the example's
 * builder, puts it in the body catalog, starts the plugin by adding it to a GameObject, and then
 * makes the catalog available, after which the catalog's skins are read back. The constructor
 * gives each test its own empty working folder, so no config file exists unless a test writes one.
 * It also sends console output, where the plugin's logger writes, into a buffer. It resets the
 * static catalog as well, and Dispose undoes the folder and output changes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using HarmonyLib;
using RoR2;
using UESTrooperBanditSkin;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

// The plugin, the catalog and the detours are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test joins the plugin as the host does: Bandit2Body built as the example builds it, the
    /// plugin added to a GameObject as the chainloader does, and the config file in a working
    /// folder of the test's own.
    /// </summary>
    public class PluginTests : IDisposable
    {
        /// <summary>
        /// Relative, so it resolves inside the working folder the constructor switches to, matching
        /// the path BaseUnityPlugin builds from the current directory and the plugin's GUID.
        /// </summary>
        private const string ConfigPath = "BepInEx/config/com.alriVia.UESTrooperBanditSkin.cfg";
        /// <summary>
        /// The key text of each skin toggle; the Candy section's key adds a parenthetical note to
        /// it.
        /// </summary>
        private const string SkinKey = "Decides if the skin will be selectable in game";
        /// <summary>
        /// The file parser joins section and key with a newline, and Convert.ChangeType reads
        /// "true" for a bool whatever its case.
        /// </summary>
        private const string AccessoryOn = "[Enable Something Dumb]\nIt is a reference to a controversy of a certain popular game = true\n";
        /// <summary>
        /// The body's own two skins stay at indices 0 and 1, and the plugin's skins follow from
        /// index 2.
        /// </summary>
        private static readonly string[] OwnSkins = { "skinBandit2Default", "skinBandit2Alt" };
        private static readonly string[] PlainSkins = { "UESTrooperBanditSkinDef", "UESTrooperBanditFrontierSkinDef", "UESTrooperBanditAridSkinDef", "UESTrooperBanditGARSkinDef", "UESTrooperBanditEDFSkinDef", "UESTrooperBanditCommandoSkinDef", "UESTrooperBanditHunterSkinDef", "UESTrooperBanditEngineerSkinDef", "UESTrooperBanditDesperadoSkinDef" };
        /// <summary>
        /// Ten names against nine plain ones, because only the accessory set has Candy.
        /// </summary>
        private static readonly string[] AccessorySkins = { "UESTrooperBanditCESkinDef", "UESTrooperBanditFrontierCESkinDef", "UESTrooperBanditAridCESkinDef", "UESTrooperBanditGARCESkinDef", "UESTrooperBanditEDFCESkinDef", "UESTrooperBanditCommandoCESkinDef", "UESTrooperBanditHunterCESkinDef", "UESTrooperBanditEngineerCESkinDef", "UESTrooperBanditDesperadoCESkinDef", "UESTrooperBanditCandyCESkinDef" };

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a fresh folder.
        /// </summary>
        private readonly string workingFolder = Directory.CreateTempSubdirectory().FullName;
        private readonly string previousFolder = Directory.GetCurrentDirectory();
        private readonly TextWriter previousOut = Console.Out;
        /// <summary>
        /// ManualLogSource writes through Console.WriteLine, so every warning and error the plugin
        /// logs lands here.
        /// </summary>
        private readonly StringWriter log = new StringWriter();

        public PluginTests()
        {
            // Must happen before any plugin start, since the base plugin constructor opens the
            // config under the current directory.
            Directory.SetCurrentDirectory(workingFolder);
            Console.SetOut(log);
            // Availability stays set once made, so without this reset a catalog made available by
            // an earlier test would still count as available here.
            BodyCatalog.availability = default;
            // Empties the catalog so a body from an earlier test cannot be found.
            BodyCatalog.SetBodyPrefabs(Array.Empty<GameObject>());
        }

        public void Dispose()
        {
            // Restored before the delete, so the process is no longer inside the folder being
            // removed.
            Console.SetOut(previousOut);
            Directory.SetCurrentDirectory(previousFolder);
            Directory.Delete(workingFolder, true);
        }

        private static void WriteConfig(string text)
        {
            // The config folder exists only once a plugin has saved, so it is made here first.
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            File.WriteAllText(ConfigPath, text);
        }

        private static void StartPlugin()
        {
            // AddComponent runs the base constructor, which reads the config, and then Awake and
            // Start at once, so the plugin is fully started when this returns.
            new GameObject("UESTrooperBanditSkin").AddComponent<UESTrooperBanditSkinPlugin>();
        }

        /// <summary>
        /// Fills the catalog with a new Bandit2Body, starts the plugin, makes the catalog available
        /// (before the start, if asked) and gives back Bandit2Body's skins as the catalog holds them.
        /// </summary>
        private static SkinDef[] StartWithBandit2Body(bool catalogBeforeStart = false)
        {
            GameObject body = Example.Program.BuildBandit2Body();
            BodyCatalog.SetBodyPrefabs(new[] { body });
            if (catalogBeforeStart)
            {
                // Made available early, so a callback registered during start runs at once, and
                // the call after the start returns without doing anything.
                BodyCatalog.availability.MakeAvailable();
            }
            StartPlugin();
            BodyCatalog.availability.MakeAvailable();
            // Read only after availability, so it holds whatever the callbacks left in the
            // catalog.
            return BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(body)];
        }

        private static Renderer[] Renderers(SkinDef skin)
        {
            // The model has no Renderer of its own, so in hierarchy order index i is the child
            // named "renderer" + i.
            return skin.rootObject.GetComponentsInChildren<Renderer>(true);
        }

        [Fact]
        public void FirstStartWritesTheOptionsAndTheNextStartReadsAnEditedValue()
        {
            StartPlugin();

            string written = File.ReadAllText(ConfigPath);
            // Save writes one bracketed line per distinct section: the accessory section plus ten
            // skin sections.
            Assert.Equal(11, written.Split('\n').Count(line => line.StartsWith("[")));
            Assert.Contains("[Enable Something Dumb]", written);
            Assert.Contains("It is a reference to a controversy of a certain popular game = False", written);
            Assert.Contains("[Enable Desperado Skin]", written);
            Assert.Contains("[Enable (REDACTED) Skin]", written);
            Assert.Contains("Decides if the skin will be selectable in game (Requires the dumb thing to be enabled) = True", written);
            // Convert.ToString writes bools as "True"/"False". All ten skin toggles default to
            // True, while the accessory toggle defaults to False.
            Assert.Equal(10, written.Split('\n').Count(line => line.EndsWith(" = True")));
            Assert.Contains("## False) Disable / True) Enable", written);

            // A lowercase edit still parses, and the check that follows shows Save writes it back
            // as "True".
            File.WriteAllText(ConfigPath, written.Replace("popular game = False", "popular game = true"));
            StartPlugin();

            Assert.True(UESTrooperBanditSkinPlugin.enableAccessory.Value);
            Assert.Contains("popular game = True", File.ReadAllText(ConfigPath));

            // A value that does not parse keeps the default instead of stopping the plugin.
            File.WriteAllText(ConfigPath, written.Replace("popular game = False", "popular game = 0"));
            // Converting "0" to bool throws FormatException, which Bind catches, so the default
            // False stays.
            StartPlugin();

            Assert.False(UESTrooperBanditSkinPlugin.enableAccessory.Value);
        }

        [Fact]
        public void DefaultsAppendTheNinePlainSkinsAsTheirAddMethodsWriteThem()
        {
            SkinDef[] skins = StartWithBandit2Body();

            // skins[2] is the first added skin, and its rootObject is the model, which holds the
            // controller.
            ModelSkinController controller = skins[2].rootObject.GetComponent<ModelSkinController>();
            Assert.Same(controller.skins, skins);
            Assert.Equal(OwnSkins.Concat(PlainSkins), skins.Select(skin => skin.name));

            SkinDef ues = skins[2];
            Renderer[] renderers = Renderers(ues);
            Assert.Equal("ALRIVIA_SKIN_UESTROOPERBANDITSKINDEF_NAME", ues.nameToken);
            Assert.Equal("UESTrooperBanditSkinDefIcon", ues.icon.name);
            // The alt skin, at index 1, is the only base skin.
            Assert.Equal(new[] { skins[1] }, ues.baseSkins);
            Assert.Same(controller.gameObject, ues.rootObject);
            Assert.Null(ues.unlockableDef);
            Assert.Empty(ues.gameObjectActivations);
            Assert.Empty(ues.minionSkinReplacements);
            Assert.Empty(ues.projectileGhostReplacements);
            Assert.Equal(new[] { renderers[4], renderers[7], renderers[5], renderers[2] }, ues.rendererInfos.Select(info => info.renderer));
            Assert.All(ues.rendererInfos, info =>
            {
                Assert.Equal("matUESTrooper", info.defaultMaterial.name);
                Assert.Equal(ShadowCastingMode.On, info.defaultShadowCastingMode);
                Assert.False(info.ignoreOverlays);
            });
            // Traced by position: renderer 4 gets Spas12, 7 gets RSH-12, 5 gets M9Bayonet, and 2
            // gets TrooperBody. Renderers 0, 1, 3 and 6 get a null mesh.
            Assert.Equal(new[] { "Spas12", "RSH-12", "M9Bayonet", null, null, "TrooperBody", null, null }, ues.meshReplacements.Select(replacement => replacement.mesh?.name));
            // Names come from LoadAsset, which drops the folder and extension from the asset path.
            Assert.Equal(new[] { 4, 7, 5, 0, 1, 2, 3, 6 }, ues.meshReplacements.Select(replacement => Array.IndexOf(renderers, replacement.renderer)));

            // Index 2 + 8, the ninth plain skin.
            SkinDef desperado = skins[10];
            Assert.Equal("TrooperEmblemDesperado", desperado.meshReplacements.Single(replacement => replacement.renderer == renderers[1]).mesh.name);
            Assert.Contains(desperado.rendererInfos, info => info.renderer == renderers[1] && info.defaultMaterial.name == "matUESTrooperDesperado");
        }

        [Theory]
        [InlineData("", null)]
        [InlineData("[Enable (REDACTED) Skin]\n" + SkinKey + " (Requires the dumb thing to be enabled) = false\n", "UESTrooperBanditCandyCESkinDef")]
        [InlineData("[Enable GAR Skin]\n" + SkinKey + " = false\n", "UESTrooperBanditGARCESkinDef")]
        public void AccessoryOptionAppendsTheCESkinsInsteadLessThoseTurnedOff(string otherOptions, string turnedOff)
        {
            // With the empty extra option nothing is turned off, so turnedOff is null and Where
            // keeps all ten names.
            WriteConfig(AccessoryOn + otherOptions);

            SkinDef[] skins = StartWithBandit2Body();

            Assert.Equal(OwnSkins.Concat(AccessorySkins.Where(name => name != turnedOff)), skins.Select(skin => skin.name));
            SkinDef ces = skins[2];
            // The CE skins give renderer 0 the Ears mesh.
            Assert.Equal("Ears", ces.meshReplacements.Single(replacement => replacement.renderer == Renderers(ces)[0]).mesh.name);
        }

        [Fact]
        public void EveryLanguageLoadSetsTheEnglishNamesAfterLoading()
        {
            StartPlugin();
            Language language = new Language();
            string[] names = { "UES", "UES - Frontier", "UES - Arid", "GAR", "EDF", "Doppel - Commando", "Doppel - Hunter", "Doppel - Engineer", "Desperado" };
            string[] outfits = { "", "FRONTIER", "ARID", "GAR", "EDF", "COMMANDO", "HUNTER", "ENGINEER", "DESPERADO" };

            // LoadStrings clears every string, so names still present after the second load show
            // they are set again after each load. A missing token would come back as the token
            // itself.
            for (int load = 0; load < 2; load++)
            {
                language.LoadStrings();
                for (int i = 0; i < outfits.Length; i++)
                {
                    // An empty outfit gives the same token as the first plain skin's nameToken.
                    Assert.Equal(names[i], language.GetLocalizedStringByToken("ALRIVIA_SKIN_UESTROOPERBANDIT" + outfits[i] + "SKINDEF_NAME"));
                    Assert.Equal(names[i], language.GetLocalizedStringByToken("ALRIVIA_SKIN_UESTROOPERBANDIT" + outfits[i] + "CESKINDEF_NAME"));
                }
                Assert.Equal("Candy", language.GetLocalizedStringByToken("ALRIVIA_SKIN_UESTROOPERBANDITCANDYCESKINDEF_NAME"));
            }
        }

        /// <summary>
        /// Both orders: the catalog available before the plugin's start (plain set), and after it
        /// (accessory set, the only one with Candy's material).
        /// </summary>
        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void SkinMaterialsEndWithTheGameShader(bool catalogBeforeStart, bool accessory)
        {
            // bool.ToString yields "True" or "False", which the parser reads regardless of case.
            WriteConfig(AccessoryOn.Replace("true", accessory.ToString()));

            SkinDef[] added = StartWithBandit2Body(catalogBeforeStart).Skip(2).ToArray();
            // LoadAsset returns the same object for a name, so distinct objects here mean distinct
            // material assets, one per skin.
            Assert.Equal(accessory ? 10 : 9, added.Select(skin => skin.rendererInfos[0].defaultMaterial).Distinct().Count());
            // Shader.Find keeps one object per name, so checking the name is enough.
            Assert.All(added.SelectMany(skin => skin.rendererInfos), info => Assert.Equal("Hopoo Games/Deferred/Standard", info.defaultMaterial.shader.name));
        }

        /// <summary>
        /// Each skin is logged as its catch block writes it, every enabled skin is still tried,
        /// nothing escapes the catalog callback, and SkinDef.Awake is no longer hooked after.
        /// </summary>
        [Theory]
        [InlineData("too few renderers", "Renderer Infos", "System.IndexOutOfRangeException: Index was outside the bounds of the array.")]
        [InlineData("one base skin", "Base Skins", "System.IndexOutOfRangeException: Index was outside the bounds of the array.")]
        [InlineData("no Bandit2Body", "Object reference not set to an instance of an object.", "")]
        public void SkinsThatCannotBeBuiltAreLoggedAndTheRestStillTried(string fault, string label, string innerError)
        {
            GameObject body = Example.Program.BuildBandit2Body();
            GameObject model = body.GetComponent<ModelLocator>().modelTransform.gameObject;
            ModelSkinController controller = model.GetComponent<ModelSkinController>();
            if (fault == "too few renderers")
            {
                // Detaching the last renderer leaves seven, so reaching renderer 7 throws.
                model.GetComponentsInChildren<Renderer>(true)[7].transform.parent = null;
            }
            if (fault == "one base skin")
            {
                // Keeps only the default skin, so the alt skin at index 1 is out of range.
                controller.skins = controller.skins.Take(1).ToArray();
            }
            // With an empty catalog, looking up Bandit2Body finds nothing, which leads to a null
            // reference.
            BodyCatalog.SetBodyPrefabs(fault == "no Bandit2Body" ? Array.Empty<GameObject>() : new[] { body });
            // Taken after the edits, so the end of the test can check that failed skins did not
            // replace the controller's array.
            SkinDef[] ownSkins = controller.skins;

            StartPlugin();
            BodyCatalog.availability.MakeAvailable();

            // Console.WriteLine ends each line with Environment.NewLine.
            string[] lines = log.ToString().Split(Environment.NewLine);
            foreach (string skinName in PlainSkins)
            {
                // No config is written, so the accessory option is off and only the plain skins
                // are tried. Each failure writes three lines in a row: the skin, the field, and
                // the error.
                int failed = Array.IndexOf(lines, "[Warning:UES Trooper Bandit Skin] Failed to add \"" + skinName + "\" skin to \"Bandit2Body\"");
                Assert.True(failed >= 0, skinName + " was not logged");
                Assert.Equal("[Warning:UES Trooper Bandit Skin] Field causing issue: " + label, lines[failed + 1]);
                // StartsWith, since the error line may go on past the message. An empty innerError
                // accepts any error line.
                Assert.StartsWith("[Error  :UES Trooper Bandit Skin] " + innerError, lines[failed + 2]);
            }
            Assert.Same(ownSkins, controller.skins);
            MethodInfo awake = typeof(SkinDef).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic);
            // GetPatchInfo gives null for a method never patched, hence the fallback to an empty
            // list.
            Assert.Empty(Harmony.GetPatchInfo(awake)?.Prefixes ?? Enumerable.Empty<Patch>());
        }
    }
}
