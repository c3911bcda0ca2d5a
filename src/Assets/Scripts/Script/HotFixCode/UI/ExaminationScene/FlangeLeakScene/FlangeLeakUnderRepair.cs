/*
 * Plays the repair phase. A repeating task animates the status text, and when the task ends this
 * view closes and the processing completed panel opens.
 */
using VallezaFramework;
using UnityEngine;

/// <summary>
/// 抢修
/// </summary>
[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class FlangeLeakUnderRepair : BaseWindow
{
    #region Module
    private TMPro.TextMeshProUGUI _electricalMachineryStateContent;
    
    #endregion
    
    [SerializeField] private float underRepairTime;
  
    public override void Init()
    {
        // The task runs (int)(underRepairTime / 0.5) steps half a second apart: an underRepairTime
        // of 3 gives 6 steps, and 0.4 truncates to 0. The start callback resets count so each run
        // starts the dot cycle afresh.
        AddTask("抢修中", 0.5f, (int)(underRepairTime / 0.5f),() =>
        {
            count = 0;
            _electricalMachineryStateContent.text = "抢修中";
        },UnderRepairEnd,() =>
        {
            UnderRepair();
        });
    }

    private void UnderRepairEnd()
    {
        HideThisView();
        ShowView(typeof(FlangeLeakProcessingCompleted));
    }
    
    private int count;
    
    private void UnderRepair()
    {
        // count is raised before the check, so the first step shows two dots, the second three and
        // the third one, and the cycle then repeats.
        count++;

        if (count % 3 == 0)
        {
            _electricalMachineryStateContent.text = "抢修中.";
        }
        else if (count % 3 == 1)
        {
            _electricalMachineryStateContent.text = "抢修中..";
        }
        else if (count % 3 == 2)
        {
            _electricalMachineryStateContent.text = "抢修中...";
        }
    }

    #region InitView
    
    protected override void InitView()
    {
        BindUi(ref _electricalMachineryStateContent, "Follow/ElectricalMachineryStateContent");
    }

    protected override void InitListener()
    {
        
    }
    
    #endregion
}
