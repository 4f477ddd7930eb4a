using UnityEngine;
using System;
using System.Runtime.InteropServices;
using AOT;
using System.Collections.Generic;
using System.Linq;

namespace VELMENEX.iOS
{
    public class Extern
    {
        public static string stringValue;

#if UNITY_IPHONE

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void ReturnString(string value);

        [MonoPInvokeCallback(typeof(ReturnString))]
        private static void GetString(string value)
        {
            stringValue = value;
        }

        [DllImport("__Internal")]
        public static extern void TJ_InitReturnString(IntPtr returnString);

        [DllImport("__Internal")]
        public static extern void TJ_Objc_Call(string className, string methodName, string values, string obj);

        [DllImport("__Internal")]
        public static extern void TJ_Objc_New(string className);

        [DllImport("__Internal")]
        public static extern void TJ_Objc_Class(string obj);

        [DllImport("__Internal")]
        public static extern void TJ_Objc_SetInt(int value);

        [DllImport("__Internal")]
        public static extern void TJ_Objc_SetFloat(float value);

        [DllImport("__Internal")]
        public static extern void TJ_Objc_SetBoolean(bool value);

        [DllImport("__Internal")]
        public static extern void TJ_Objc_SetString(string value);

        [DllImport("__Internal")]
        public static extern int TJ_Objc_GetInt(string key);

        [DllImport("__Internal")]
        public static extern float TJ_Objc_GetFloat(string key);

        [DllImport("__Internal")]
        public static extern bool TJ_Objc_GetBoolean(string key);

        [DllImport("__Internal")]
        public static extern void TJ_Objc_GetString(string key);

        /// <summary>
        /// 初始化
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void Init()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    ReturnString returnString = GetString;
                    IntPtr ptr = Marshal.GetFunctionPointerForDelegate(returnString);
                    TJ_InitReturnString(ptr);
                    break;
            }
        }

#else

        public static void TJ_Objc_Call(string className, string methodName, string values, string obj) { }

        public static void TJ_Objc_New(string className) { }

        public static void TJ_Objc_Class(string obj) { }

        public static void TJ_Objc_SetInt(int value) { }

        public static void TJ_Objc_SetFloat(float value) { }

        public static void TJ_Objc_SetBoolean(bool value) { }

        public static void TJ_Objc_SetString(string value) { }

        public static int TJ_Objc_GetInt(string key) { return 0; }

        public static float TJ_Objc_GetFloat(string key) { return 0; }

        public static bool TJ_Objc_GetBoolean(string key) { return default(bool); }

        public static void TJ_Objc_GetString(string key) { }
#endif
    }

    public class Objc
    {
        private static string SerializeObjects(Object_[] objs)
        {
            List<string> objList = new List<string>();
            foreach (Object_ o in objs)
            {
                objList.Add(o + "");
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(objList);
        }

        public static void Set(string className, string fieldName, Object_ value, Object_ obj)
        { }

        public static Object_ Get(string className, string fieldName, Object_ obj)
        {
            return new Object_(string.Empty);
        }

        public static Object_ Call(string className, string methodName, Object_[] values, Object_ obj)
        {
            Extern.TJ_Objc_Call(className, methodName, SerializeObjects(values), obj + "");
            return new Object_(Extern.stringValue);
        }

        public static Object_ New(string className)
        {
            Extern.TJ_Objc_New(className);
            return new Object_(Extern.stringValue);
        }

        public static string Class(Object_ obj)
        {
            Extern.TJ_Objc_Class(obj + "");
            return Extern.stringValue;
        }

        public static int GetInt(Object_ obj)
        {
            return Extern.TJ_Objc_GetInt(obj + "");
        }

        public static float GetFloat(Object_ obj)
        {
            return Extern.TJ_Objc_GetFloat(obj + "");
        }

        public static bool GetBoolean(Object_ obj)
        {
            return Extern.TJ_Objc_GetBoolean(obj + "");
        }

        public static string GetString(Object_ obj)
        {
            Extern.TJ_Objc_GetString(obj + "");
            return Extern.stringValue;
        }

        public static Object_ SetValue(int value)
        {
            Extern.TJ_Objc_SetInt(value);
            return new Object_(Extern.stringValue);
        }

        public static Object_ SetValue(float value)
        {
            Extern.TJ_Objc_SetFloat(value);
            return new Object_(Extern.stringValue);
        }

        public static Object_ SetValue(bool value)
        {
            Extern.TJ_Objc_SetBoolean(value);
            return new Object_(Extern.stringValue);
        }

        public static Object_ SetValue(string value)
        {
            Extern.TJ_Objc_SetString(value);
            return new Object_(Extern.stringValue);
        }
    }

    public class Object_
    {
        private string objectIndex;

        internal Object_(string obj)
        {
            this.objectIndex = obj;
        }

        public override string ToString()
        {
            return objectIndex;
        }

        public static Object_ Get(object obj)
        {
            if (obj is int) return Objc.SetValue((int)obj);
            if (obj is float) return Objc.SetValue((float)obj);
            if (obj is bool) return Objc.SetValue((bool)obj);
            if (obj is string) return Objc.SetValue((string)obj);
            return new Object_(string.Empty);
        }

        public T GetValue<T>()
        {
            if (typeof(T) == typeof(int)) return (T)System.Convert.ChangeType(Objc.GetInt(this), typeof(int));
            if (typeof(T) == typeof(float)) return (T)System.Convert.ChangeType(Objc.GetFloat(this), typeof(float));
            if (typeof(T) == typeof(bool)) return (T)System.Convert.ChangeType(Objc.GetBoolean(this), typeof(bool));
            if (typeof(T) == typeof(string)) return (T)System.Convert.ChangeType(Objc.GetString(this), typeof(string));
            return default(T);
        }
    }

    public class ObjcClass
    {
        public string className;

        public ObjcClass(string className)
        {
            this.className = className;
        }

        public void SetStatic(string fieldName, object value)
        {
            Objc.Set(className, fieldName, ObjcObject.SetValue(value), null);
        }

        public T GetStatic<T>(string fieldName)
        {
            Object_ obj = Objc.Get(className, fieldName, null);
            return ObjcObject.GetValue<T>(obj);
        }

        public void CallStatic(string methodName, params object[] values)
        {
            Objc.Call(className, methodName, ObjcObject.SetValues(values), null);
        }

        public T CallStatic<T>(string methodName, params object[] values)
        {
            Object_ obj = Objc.Call(className, methodName, ObjcObject.SetValues(values), null);
            return ObjcObject.GetValue<T>(obj);
        }

        public Object_ New(params object[] values)
        {
            return Objc.New(className);
        }
    }

    public class ObjcObject
    {
        private ObjcClass objcClass;
        private Object_ @object;

        private ObjcObject(Object_ obj, ObjcClass clazz)
        {
            this.objcClass = clazz;
            this.@object = obj;
        }

        public override string ToString()
        {
            return string.Empty + @object;
        }

        public static ObjcObject New(string className, params object[] values)
        {
            ObjcClass objcClass = new ObjcClass(className);
            Object_ obj = objcClass.New(values);
            return new ObjcObject(obj, objcClass);
        }

        public static ObjcObject Get(Object_ obj)
        {
            ObjcClass objcClass = new ObjcClass(Objc.Class(obj));
            return new ObjcObject(obj, objcClass);
        }

        public void Set(string fieldName, object value)
        {
            Object_ obj;
            if (value is ObjcObject) obj = (value as ObjcObject).@object;
            else obj = Object_.Get(value);
            Objc.Set(objcClass.className, fieldName, obj, @object);
        }

        public T Get<T>(string fieldName)
        {
            Object_ obj = Objc.Get(objcClass.className, fieldName, @object);
            return GetValue<T>(obj);
        }

        public void Call(string methodName, params object[] values)
        {
            Objc.Call(objcClass.className, methodName, SetValues(values), @object);
        }

        public T Call<T>(string methodName, params object[] values)
        {
            Object_ obj = Objc.Call(objcClass.className, methodName, SetValues(values), @object);
            return GetValue<T>(obj);
        }

        public static T GetValue<T>(Object_ obj)
        {
            T t;
            if (typeof(T) == typeof(ObjcObject)) t = (T)System.Convert.ChangeType(Get(obj), typeof(ObjcObject));
            else t = obj.GetValue<T>();
            return t;
        }

        public static Object_ SetValue(object value)
        {
            if (value is ObjcObject) return (value as ObjcObject).@object;
            return Object_.Get(value);
        }

        public static Object_[] SetValues(params object[] value)
        {
            List<Object_> objects = new List<Object_>();
            foreach (var v in value) objects.Add(SetValue(v));
            return objects.ToArray();
        }
    }

    public class SwiftClass : ObjcClass
    {
        public SwiftClass(string className) : base(className)
        {
            this.className = "test." + className;
        }
    }

    public class SwiftObject
    {
        public static ObjcObject New(string className, params object[] values)
        {
            className = "test." + className;
            return ObjcObject.New(className, values);
        }
    }
}
