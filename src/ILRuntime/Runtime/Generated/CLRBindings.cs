namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Entry point that wires every bound type into one ILRuntime AppDomain, so interpreted script
    /// calls into these types take direct stubs instead of reflection.
    /// </summary>
    class CLRBindings
    {
        /// <summary>
        /// Call once per AppDomain, after the AppDomain exists and before any script that uses
        /// these types runs. Calls made before registration still resolve, but by the slower
        /// reflective path.
        /// </summary>
        static public void Initialize(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Each Register call only touches its own type's entries, so the order of this list
            // carries no dependency. A new binding class has no effect until its Register call is
            // added here.
            System_Byte_Binding.Register(app);
            System_BitConverter_Binding.Register(app);
            System_Text_Encoding_Binding.Register(app);
            System_Action_1_String_Binding.Register(app);
            System_Array_Binding.Register(app);
            System_Linq_Enumerable_Binding.Register(app);
            System_Object_Binding.Register(app);
            UnityEngine_Time_Binding.Register(app);
            System_String_Binding.Register(app);
            UnityEngine_Debug_Binding.Register(app);
            System_Threading_Thread_Binding.Register(app);
            System_Net_Sockets_Socket_Binding.Register(app);
            // Generic bindings are per closed type. Queue of JsonData is bound, but a Queue of
            // some other element type gets no stub from this line.
            System_Collections_Generic_Queue_1_JsonData_Binding.Register(app);
            JsonMapper_Binding.Register(app);
            JsonData_Binding.Register(app);
            UnityEngine_Application_Binding.Register(app);
            System_DateTime_Binding.Register(app);
            System_TimeSpan_Binding.Register(app);
            System_Single_Binding.Register(app);
            DebugInfo_Binding.Register(app);
            UnityEngine_Object_Binding.Register(app);
            GameManager_Binding.Register(app);
            System_Exception_Binding.Register(app);
            UnityEngine_PlayerPrefs_Binding.Register(app);
            System_Threading_ThreadPool_Binding.Register(app);
            System_Action_Binding.Register(app);
            UnityEngine_GameObject_Binding.Register(app);
            // ILTypeInstance is the interpreter's object for script-defined types, so this single
            // binding serves lists of any script class.
            System_Collections_Generic_List_1_ILTypeInstance_Binding.Register(app);
            UnityEngine_Transform_Binding.Register(app);
            UnityEngine_Vector2_Binding.Register(app);
            System_Collections_Generic_List_1_Vector2_Binding.Register(app);
            UnityEngine_Screen_Binding.Register(app);
            UnityEngine_Vector3_Binding.Register(app);
            UnityEngine_UI_Text_Binding.Register(app);
            UnityEngine_Color_Binding.Register(app);
            UnityEngine_UI_Graphic_Binding.Register(app);
            System_Int32_Binding.Register(app);
            UnityEngine_UI_InputField_Binding.Register(app);
            UnityEngine_UI_Button_Binding.Register(app);
            UnityEngine_Events_UnityEventBase_Binding.Register(app);
            UnityEngine_Events_UnityEvent_Binding.Register(app);
            UnityEngine_Component_Binding.Register(app);
            System_Collections_Generic_List_1_String_Binding.Register(app);
            MyGrideUpdate_Binding.Register(app);
            // Enumerators are bound separately from their collections. A foreach over a bound List
            // still goes through reflection unless its Enumerator binding is registered too.
            System_Collections_Generic_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_IDisposable_Binding.Register(app);
            UnityEngine_Behaviour_Binding.Register(app);
            System_Int64_Binding.Register(app);
            UnityEngine_UI_Image_Binding.Register(app);
            UnityEngine_Events_UnityAction_1_Boolean_Binding.Register(app);
            UnityEngine_RectTransform_Binding.Register(app);
            UnityEngine_Resources_Binding.Register(app);
            UnityEngine_UI_RawImage_Binding.Register(app);
            UnityEngine_Random_Binding.Register(app);
            UnityEngine_Quaternion_Binding.Register(app);
            EventSprite_Binding.Register(app);
            UnityEngine_MonoBehaviour_Binding.Register(app);
            System_Collections_Generic_Queue_1_String_Binding.Register(app);
            UnityEngine_CanvasGroup_Binding.Register(app);
            UnityEngine_WaitForFixedUpdate_Binding.Register(app);
            System_NotSupportedException_Binding.Register(app);
            System_Char_Binding.Register(app);
            System_Collections_Generic_List_1_String_Binding_Enumerator_Binding.Register(app);
            UnityEngine_TextAsset_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_List_1_GameObject_Binding.Register(app);
            System_Collections_Generic_List_1_GameObject_Binding.Register(app);
            // Nested types such as KeyCollection and its Enumerator each need their own entry.
            // Binding the dictionary alone does not cover iterating its Keys.
            System_Collections_Generic_Dictionary_2_String_List_1_GameObject_Binding_KeyCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_List_1_GameObject_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_List_1_GameObject_Binding_Enumerator_Binding.Register(app);
            UnityEngine_WaitForSeconds_Binding.Register(app);
            System_Collections_Generic_Queue_1_ILTypeInstance_Binding.Register(app);
            System_Threading_Monitor_Binding.Register(app);
            UnityEngine_Texture_Binding.Register(app);
            System_IO_File_Binding.Register(app);
            UnityEngine_Texture2D_Binding.Register(app);
            UnityEngine_ImageConversion_Binding.Register(app);
            System_Net_WebClient_Binding.Register(app);
            UnityEngine_Networking_UnityWebRequest_Binding.Register(app);
            UnityEngine_Networking_DownloadHandlerBuffer_Binding.Register(app);
            UnityEngine_Networking_DownloadHandler_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_List_1_String_Binding.Register(app);
            UnityEngine_AssetBundle_Binding.Register(app);
            System_Type_Binding.Register(app);
            UnityEngine_AssetBundleManifest_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_String_Binding.Register(app);
            // AliComponent, WeChatComponent, BridgeManager, PhoneCameraManager and similar app
            // types are compiled into the host. Their bindings must be regenerated whenever their
            // public members change, or Register fails when the lookup no longer finds the member.
            AliComponent_Binding.Register(app);
            WeChatComponent_Binding.Register(app);
            UnityEngine_Input_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_GameObject_Action_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_GameObject_Action_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_GameObject_Action_Binding.Register(app);
            UnityEngine_LocationService_Binding.Register(app);
            UnityEngine_AndroidJavaClass_Binding.Register(app);
            UnityEngine_AndroidJavaObject_Binding.Register(app);
            UnityEngine_UI_CanvasScaler_Binding.Register(app);
            UnityEngine_Rect_Binding.Register(app);
            ZXing_BarcodeWriter_Binding.Register(app);
            ZXing_BarcodeWriterGeneric_1_Color32_Array_Binding.Register(app);
            ZXing_QrCode_QrCodeEncodingOptions_Binding.Register(app);
            ZXing_Common_EncodingOptions_Binding.Register(app);
            BridgeManager_Binding.Register(app);
            UnityEngine_Android_Permission_Binding.Register(app);
            PhoneCameraManager_Binding.Register(app);
            UnityEngine_LocationInfo_Binding.Register(app);
            UnityEngine_WaitForEndOfFrame_Binding.Register(app);
            System_Action_1_Texture_Binding.Register(app);
            System_Collections_Generic_List_1_Int32_Binding.Register(app);
            System_Collections_Generic_List_1_Int32_Binding_Enumerator_Binding.Register(app);
            System_Text_StringBuilder_Binding.Register(app);
            System_Action_1_Object_Binding.Register(app);
            UnityEngine_Handheld_Binding.Register(app);
            UnityEngine_AudioSource_Binding.Register(app);
            System_Boolean_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_List_1_GameObject_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_List_1_GameObject_Binding.Register(app);
            System_IO_FileInfo_Binding.Register(app);
            System_IO_FileSystemInfo_Binding.Register(app);
            UnityEngine_AudioClip_Binding.Register(app);
            System_Collections_Generic_List_1_Sprite_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_GameObject_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_GameObject_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_String_GameObject_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Action_Binding.Register(app);
            UnityEngine_Camera_Binding.Register(app);
            UnityEngine_Canvas_Binding.Register(app);
            System_Collections_Generic_List_1_Int64_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_Int64_Binding.Register(app);
            System_Collections_Generic_List_1_List_1_Int32_Binding.Register(app);
            // Array2 stands for the rectangular int[,] type, which is bound separately from the
            // one-dimensional int[] registered further down.
            System_Int32_Array2_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_List_1_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int64_Int64_Binding.Register(app);
            System_Random_Binding.Register(app);
            System_Collections_Generic_List_1_Int64_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_String_Binding.Register(app);
            System_Collections_Generic_List_1_Transform_Binding.Register(app);
            System_Collections_Generic_List_1_Transform_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_List_1_Single_Binding.Register(app);
            UnityEngine_Mathf_Binding.Register(app);
            LocalTool_Binding.Register(app);
            UnityEngine_Events_UnityEvent_1_String_Binding.Register(app);
            System_Convert_Binding.Register(app);
            System_IO_DirectoryInfo_Binding.Register(app);
            System_Text_RegularExpressions_Regex_Binding.Register(app);
            System_IO_Directory_Binding.Register(app);
            System_IO_StreamWriter_Binding.Register(app);
            System_IO_TextWriter_Binding.Register(app);
            System_IO_Stream_Binding.Register(app);
            System_Diagnostics_Stopwatch_Binding.Register(app);
            UnityEngine_Events_UnityAction_1_String_Binding.Register(app);
            UnityEngine_UI_ContentSizeFitter_Binding.Register(app);
            System_Math_Binding.Register(app);
            System_Int32_Array_Binding.Register(app);
            System_Collections_Generic_List_1_List_1_Int32_Binding_Enumerator_Binding.Register(app);
            MyToggle_Binding.Register(app);
            UnityEngine_Events_UnityAction_Binding.Register(app);
            System_Collections_Generic_List_1_Sprite_Binding_Enumerator_Binding.Register(app);
            UnityEngine_Sprite_Binding.Register(app);
            System_Collections_Generic_List_1_Text_Binding.Register(app);
            UnityEngine_UI_LayoutRebuilder_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_GameObject_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int32_GameObject_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int32_GameObject_Binding.Register(app);
            UnityEngine_TextGenerator_Binding.Register(app);
            System_Collections_Generic_IList_1_UIVertex_Binding.Register(app);
            UnityEngine_UIVertex_Binding.Register(app);
            System_Collections_Generic_List_1_RawImage_Binding.Register(app);
            System_Collections_Generic_List_1_Image_Binding.Register(app);
            System_Collections_Generic_List_1_Button_Binding.Register(app);
            UnityEngine_UI_ColorBlock_Binding.Register(app);
            UnityEngine_UI_Selectable_Binding.Register(app);
            UnityEngine_UI_ScrollRect_Binding.Register(app);
            System_Collections_Generic_List_1_JsonData_Binding.Register(app);
            UpdateAsset_Binding.Register(app);
            VersionConfig_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_FileVersionInfo_Binding.Register(app);
            FileVersionInfo_Binding.Register(app);
            MD5Helper_Binding.Register(app);
            UnityEngine_ColorUtility_Binding.Register(app);
            UnityEngine_UI_LayoutGroup_Binding.Register(app);
            System_Double_Binding.Register(app);
            UnityEngine_UI_HorizontalOrVerticalLayoutGroup_Binding.Register(app);
            UnityEngine_UI_LayoutUtility_Binding.Register(app);
            EventSpriteOfClick_Binding.Register(app);
            System_Collections_Generic_List_1_Vector3_Binding.Register(app);
            UnityEngine_EventSystems_PointerEventData_Binding.Register(app);
            System_Collections_Generic_List_1_Color_Binding.Register(app);
            UnityEngine_UI_GridLayoutGroup_Binding.Register(app);
            UnityEngine_WaitForSecondsRealtime_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_Sprite_Binding.Register(app);
            System_Environment_Binding.Register(app);
            UnityEngine_SystemInfo_Binding.Register(app);
            System_Diagnostics_Process_Binding.Register(app);
            System_Diagnostics_ProcessStartInfo_Binding.Register(app);
            System_Action_1_Int32_Binding.Register(app);
            System_Collections_Generic_List_1_RawImage_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_List_1_String_Binding_KeyCollection_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_String_List_1_String_Binding_KeyCollection_Binding_Enumerator_Binding.Register(app);
            System_Action_3_List_1_ILTypeInstance_Transform_Transform_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int64_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_List_1_List_1_ILTypeInstance_Binding.Register(app);
            System_Collections_Generic_List_1_Text_Binding_Enumerator_Binding.Register(app);
            System_Guid_Binding.Register(app);
            UnityEngine_UI_Slider_Binding.Register(app);
            UnityEngine_Events_UnityEvent_1_Single_Binding.Register(app);
            System_Action_1_List_1_Int64_Binding.Register(app);
            System_Func_2_Int32_String_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int64_Int32_Binding.Register(app);
            System_Collections_Generic_Dictionary_2_Int64_Int32_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_KeyValuePair_2_Int64_Int32_Binding.Register(app);
            // MonoBehaviourAdapter.Adaptor is the cross-binding wrapper that lets script classes
            // act as MonoBehaviour subclasses. Lists of it need their own binding, apart from
            // lists of ILTypeInstance.
            System_Collections_Generic_List_1_MonoBehaviourAdapter_Binding_Adaptor_Binding.Register(app);
            System_Collections_Generic_List_1_MonoBehaviourAdapter_Binding_Adaptor_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_List_1_List_1_ILTypeInstance_Binding_Enumerator_Binding.Register(app);
            System_Collections_Generic_List_1_Image_Binding_Enumerator_Binding.Register(app);
        }

        /// <summary>
        /// Intentionally empty here. Nothing registered above is undone when the AppDomain is torn
        /// down.
        /// </summary>
        static public void Shutdown(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
        }
    }
}
