using System;
using RoR2;
using UESTrooperBanditSkin;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the host's part: builds Bandit2Body, loads the plugin as BepInEx's chainloader does,
    /// makes the body catalog available, loads a language and prints Bandit2Body's skins. The
    /// config file is BepInEx/config/com.alriVia.UESTrooperBanditSkin.cfg under the working folder.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            GameObject body = BuildBandit2Body();
            new GameObject("UESTrooperBanditSkin").AddComponent<UESTrooperBanditSkinPlugin>();
            BodyCatalog.SetBodyPrefabs(new[] { body });
            BodyCatalog.availability.MakeAvailable();
            Language language = new Language();
            language.LoadStrings();

            foreach (SkinDef skin in BodyCatalog.skins[(int)BodyCatalog.FindBodyIndex(body)])
            {
                Console.WriteLine(skin.name + " \"" + language.GetLocalizedStringByToken(skin.nameToken) + "\" icon: " + skin.icon?.name);
                foreach (CharacterModel.RendererInfo info in skin.rendererInfos ?? Array.Empty<CharacterModel.RendererInfo>())
                {
                    Console.WriteLine("    " + info.renderer.gameObject.name + ": " + info.defaultMaterial?.name + " (" + info.defaultMaterial?.shader?.name + ")");
                }
                foreach (SkinDef.MeshReplacement replacement in skin.meshReplacements ?? Array.Empty<SkinDef.MeshReplacement>())
                {
                    Console.WriteLine("    " + replacement.renderer.gameObject.name + " mesh: " + (replacement.mesh?.name ?? "none"));
                }
            }
        }

        /// <summary>
        /// A body with a ModelLocator whose model holds a ModelSkinController with the body's own
        /// two skins, and eight child renderers in order.
        /// </summary>
        public static GameObject BuildBandit2Body()
        {
            GameObject body = new GameObject("Bandit2Body");
            GameObject model = new GameObject("mdlBandit2");
            model.transform.parent = body.transform;
            body.AddComponent<ModelLocator>().modelTransform = model.transform;
            SkinDef defaultSkin = ScriptableObject.CreateInstance<SkinDef>();
            defaultSkin.name = "skinBandit2Default";
            defaultSkin.nameToken = "BANDIT2_DEFAULT_SKIN_NAME";
            SkinDef altSkin = ScriptableObject.CreateInstance<SkinDef>();
            altSkin.name = "skinBandit2Alt";
            altSkin.nameToken = "BANDIT2_ALT_SKIN_NAME";
            model.AddComponent<ModelSkinController>().skins = new[] { defaultSkin, altSkin };
            for (int i = 0; i < 8; i++)
            {
                GameObject part = new GameObject("renderer" + i);
                part.transform.parent = model.transform;
                part.AddComponent<Renderer>();
            }
            return body;
        }
    }
}
