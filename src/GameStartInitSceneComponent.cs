/*
 * On start, resolves viewType to a Type and shows that view. It also has a helper that lists the
 * names of direct BaseWindow subclasses, excluding the framework's own base and template window
 * types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using VallezaFramework;

using Cysharp.Threading.Tasks;
using UnityEngine;

public class GameStartInitSceneComponent : SceneComponent
{
    [SerializeField] public string viewType;
    
    public override void StartComponent()
    {
        // Type.GetType needs an assembly-qualified name unless the type is in the calling assembly
        // or mscorlib, and it returns null when nothing matches.
        Type type = Type.GetType(viewType);
            
            ShowView(type);
    }
    
    IEnumerable<string> GetViewListOfBaseWindow()
    {
        var baseWindowSubclasses = typeof(BaseWindow).Assembly.GetTypes();

        var viewList = new List<string>();
        foreach (var subclass in baseWindowSubclasses)
        {
            // BaseType equality admits only direct subclasses, so a window deriving from another
            // window is not listed.
            if ( subclass.BaseType == typeof(BaseWindow)
                && subclass != typeof(BaseWindow)
                && subclass != typeof(BaseWindowGenerateScripts)
                && subclass != typeof(BaseWindowGenerateScripts)
                && subclass != typeof(BaseWindowTemplate)
                && subclass != typeof(ChildBaseWindow)
                && subclass != typeof(SingletonBaseWindow<>))
            {
                viewList.Add(subclass.Name);
            }
        }
        return viewList;
    }


    public override void EndComponent()
    {
        
    }
}
