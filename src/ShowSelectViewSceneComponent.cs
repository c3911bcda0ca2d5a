/*
 * On start, opens the view named by the runtime showViewType: Login for None, otherwise the
 * matching selection view. The select views set that value before switching, so returning to this
 * scene resumes where the user was. Any other value shows nothing.
 */
using System.Resources;
using VallezaFramework;
using Cysharp.Threading.Tasks;
using UnityEngine;


public class ShowSelectViewSceneComponent : SceneComponent
{
    public override void StartComponent()
    {
        switch (RuntimeDataFrameComponent.Instance.showViewType)
        {
            case RuntimeDataFrameComponent.ShowViewType.None:
                ShowView(typeof(Login));
                break;
          
            case RuntimeDataFrameComponent.ShowViewType.SelectModule: 
                ShowView(typeof(SelectModule));
                break;
           
            case RuntimeDataFrameComponent.ShowViewType.SelectIncident:
                ShowView(typeof(SelectIncident));
                break;
            
            case RuntimeDataFrameComponent.ShowViewType.SelectModel: 
                ShowView(typeof(SelectModel));
                break;
        }
    }

    public override void EndComponent()
    {
      
    }
    
}
