/*
 * Holds the assessment result for the flange leak accident and uploads it. Other views read and
 * write it through same-named calls on
 * ListenerFrameComponent.Instance.flangeLeakSubmitSceneComponent. Two flags tell those views
 * whether an upload is running or done. OnSubmit swaps in the waiting view and sends the record
 * id, accident index, maximum score, accident name and score. On a success reply it shows the
 * completed view for one second, then the score view.
 */
using Cysharp.Threading.Tasks;
using VallezaFramework;
using Microsoft.MixedReality.Toolkit;
using UnityEngine;

public class FlangeLeakSubmitSceneComponent : SceneComponent
{

    public int accidentIndex;

    public string accidentName;
    
    public int maxScore;

    public float score;
    
    /// <summary>
    /// Set true when OnSubmit starts and set false only after a success reply, at the same moment
    /// istSubmitOver becomes true.
    /// </summary>
    public bool isSubmiting;
    
    public bool istSubmitOver;
    
    public override void StartComponent()
    {
      
    }

    public override void EndComponent()
    {
       
    }

    [AddListenerEvent]
    private void SetScore(float score)
    {
        this.score = score;
    }

    [AddListenerEvent]
    private float GetScore()
    {
        return score;
    }
    
    [AddListenerEvent]
    private bool GetIsSubmiting()
    {
        return isSubmiting;
    }
    
    [AddListenerEvent]
    private bool GetIsSubmitOver()
    {
        return istSubmitOver;
    }

    [AddListenerEvent]
    private async UniTask OnSubmit()
    {
        HideAllView();
        HideView(typeof(EnvMove));
        ShowView(typeof(FlangeLeakSubmitScore));

        isSubmiting = true;
        
        string result = await CloudPlatform.ExpStep(RuntimeDataFrameComponent.Instance.recordId, accidentIndex.ToString(), maxScore.ToString(), accidentName, score.ToString());
        
        // Only the exact string success counts. Any other reply, including null, waits one second
        // and calls OnSubmit again, with isSubmiting still true.
        if (result == "success")
        {
            HideView(typeof(FlangeLeakSubmitScore));
            ShowView(typeof(FlangeLeakSubmitScoreCompleted));
            await UniTask.Delay(1000);
            HideView(typeof(FlangeLeakSubmitScoreCompleted));
            ShowView(typeof(FlangeLeakScore));
            Debug.Log("上传成功");
            
            isSubmiting = false;
            istSubmitOver = true;
        }
        else
        {
            Debug.Log("上传失败");
            await UniTask.Delay(1000);
            OnSubmit();
        }

        Debug.Log(result);
    }
}
