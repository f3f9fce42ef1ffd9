// Stand-in for MonoMod.RuntimeDetour(.HookGen), which is not served here. A real runtime detour,
// handed on to Lib.Harmony, for hooks of the form hook(Action<T> orig, T self) on a void instance
// method without parameters, the form the plugin uses. Lib.Harmony's netstandard2.0 build needs a
// reference package that is not served either, so the detour is built for net10.0, where the
// example and the tests run; the netstandard2.0 build is the surface that the plugin compiles
// against, and refuses to run.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
#if NET
using HarmonyLib;
#endif

namespace MonoMod.RuntimeDetour.HookGen
{
#if NET
    public static class HookEndpointManager
    {
        private static readonly Harmony harmony = new Harmony("MonoMod.RuntimeDetour.HookGen");
        private static readonly Dictionary<MethodBase, List<Delegate>> hooksByMethod = new Dictionary<MethodBase, List<Delegate>>();
        // Set by the innermost orig just before it calls the method again, so that the prefix
        // lets the method's own body run that once.
        [ThreadStatic]
        private static MethodBase ownBodyCall;

        public static void Add(MethodBase method, Delegate hookDelegate)
        {
            List<Delegate> hooks;
            if (!hooksByMethod.TryGetValue(method, out hooks))
            {
                hooks = new List<Delegate>();
                hooksByMethod[method] = hooks;
                harmony.Patch(method, new HarmonyMethod(typeof(HookEndpointManager).GetMethod(nameof(Prefix), BindingFlags.Static | BindingFlags.NonPublic)));
            }
            hooks.Add(hookDelegate);
        }

        /// <summary>
        /// Takes off a hook equal to hookDelegate; with the last hook gone, the detour goes too.
        /// </summary>
        public static void Remove(MethodBase method, Delegate hookDelegate)
        {
            List<Delegate> hooks;
            if (hooksByMethod.TryGetValue(method, out hooks) && hooks.Remove(hookDelegate) && hooks.Count == 0)
            {
                hooksByMethod.Remove(method);
                harmony.Unpatch(method, HarmonyPatchType.Prefix, harmony.Id);
            }
        }

        /// <summary>
        /// Harmony runs this before a hooked method's body, which it skips when this returns false.
        /// </summary>
        private static bool Prefix(MethodBase __originalMethod, object __instance)
        {
            if (ownBodyCall == __originalMethod)
            {
                ownBodyCall = null;
                return true;
            }
            CallHook(__originalMethod, hooksByMethod[__originalMethod].Count - 1, __instance);
            return false;
        }

        /// <summary>
        /// The last hook added runs first. Each hook's orig runs the hook added before it, and the
        /// first hook's orig runs the method's own body.
        /// </summary>
        private static void CallHook(MethodBase method, int index, object self)
        {
            if (index < 0)
            {
                ownBodyCall = method;
                method.Invoke(self, null);
                return;
            }
            Delegate hook = hooksByMethod[method][index];
            Type origType = hook.GetType().GetMethod("Invoke").GetParameters()[0].ParameterType;
            ParameterExpression origSelf = Expression.Parameter(method.DeclaringType);
            MethodInfo callHook = typeof(HookEndpointManager).GetMethod(nameof(CallHook), BindingFlags.Static | BindingFlags.NonPublic);
            Delegate orig = Expression.Lambda(origType, Expression.Call(callHook, Expression.Constant(method, typeof(MethodBase)), Expression.Constant(index - 1), Expression.Convert(origSelf, typeof(object))), origSelf).Compile();
            hook.DynamicInvoke(orig, self);
        }
    }
#else
    public static class HookEndpointManager
    {
        private const string NoDetour = "The detour runs in the net10.0 build of the stand-ins.";

        public static void Add(MethodBase method, Delegate hookDelegate)
        {
            throw new PlatformNotSupportedException(NoDetour);
        }

        public static void Remove(MethodBase method, Delegate hookDelegate)
        {
            throw new PlatformNotSupportedException(NoDetour);
        }
    }
#endif
}
