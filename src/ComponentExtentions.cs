/*
 * Clones a component onto a GameObject using reflection. CopyComponent copies each writable
 * declared property and each declared field from a source to a target of the same runtime type.
 * AddComponent adds a fresh T and fills it through CopyComponent. MoveComponent does the same and
 * then destroys the source.
 */
using UnityEngine;
using System;
using System.Reflection;
 
/////////////////////////////////////////////////////////////////////////////
public static class ComponentExtentions
{
    /// <summary>=====コンポーネント内容を新しいものにコピーする
    /// </summary>
    public static T CopyComponent<T>(this Component component, T orgComponent) where T : Component
    {
        var type = component.GetType();
        // Returns null when the runtime types differ. For example, a subclass instance passed as
        // the source for its base type T gives null, so AddComponent and MoveComponent can also
        // return null.
        if (type != orgComponent.GetType()) return null; // type mis match
 
        // プロパティ
        BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic
            | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        var propInfos = type.GetProperties(flags);
        foreach (var propInfo in propInfos)
        {
            if (!propInfo.CanWrite) continue;
 
            try
            {
                // Exceptions from any getter or setter are swallowed, so one failing property does
                // not stop the rest.
                propInfo.SetValue( component, propInfo.GetValue(orgComponent, null), null);
            }
            catch { } // NotImplementedException など 
        }
        // フィールド
        FieldInfo[] fields = type.GetFields(flags);
        foreach (var field in fields)
        {
            // The field loop has no catch, so an exception here ends the copy.
            field.SetValue( component, field.GetValue(orgComponent) );
        }
 
        return component as T;
    }
 
    /// <summary>=====gameObjectに元のコンポーネントを新しく追加する
    /// </summary>
    public static T AddComponent<T>( this GameObject go, T toAddComponent) 
        where T : Component
    {
        T comp = go.AddComponent<T>();
        return comp.CopyComponent(toAddComponent);
    }

    /// <summary>=====コンポーネントを移動する
    /// </summary>
    public static T MoveComponent<T>(this GameObject go, T toMoveComponent)
        where T : Component
    {
        var comp = go.AddComponent<T>(toMoveComponent);
        // Unity defers Destroy to the end of the frame, so the source still exists right after
        // this call.
        UnityEngine.Object.Destroy(toMoveComponent);

        return comp;
    }

}
