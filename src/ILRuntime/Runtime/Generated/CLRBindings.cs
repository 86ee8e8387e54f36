/*
 * Registers the generated binding of each listed host type with one ILRuntime AppDomain, so
 * interpreted code reaches those members through direct stack-level delegates rather than through
 * reflective calls.
 */
namespace ILRuntime.Runtime.Generated
{
    class CLRBindings
    {
        static public void Initialize(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            DebugInfo_Binding.Register(app);
            GameManager_Binding.Register(app);
            UnityEngine_Random_Binding.Register(app);
            EventSprite_Binding.Register(app);
            UpdateAsset_Binding.Register(app);
            VersionConfig_Binding.Register(app);
            FileVersionInfo_Binding.Register(app);
            EventSpriteOfClick_Binding.Register(app);
        }

        static public void Shutdown(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
        }
    }
}
