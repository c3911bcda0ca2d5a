/*
 * Shows an animated repair label for a configured time, then swaps itself for the
 * processing-completed window. A framework task ticks every 0.5 seconds and cycles the trailing
 * dots on each tick.
 */
using VallezaFramework;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BaseWindowGenerateScripts))]
public class CentrifugalPumpCatchFireUnderRepair : BaseWindow
{
    private TextMeshProUGUI _electricalMachineryStateContent;

    [SerializeField] private float underRepairTime;

    private int count;

    public override async void Init()
    {
        // The tick count is underRepairTime / 0.5, truncated to an int; for example, 5 seconds
        // gives 10 ticks. The start callback resets count and the plain label, and UnderRepairEnd
        // runs after the task ends.
        await AddTask("抢修中", 0.5f, (int)(underRepairTime / 0.5f), () =>
        {
            count = 0;

            _electricalMachineryStateContent.text = "抢修中";
        }
            , UnderRepairEnd, UnderRepair);
    }

    private void UnderRepairEnd()
    {
        HideThisView();

        ShowView(typeof(CentrifugalPumpCatchFireProcessingCompleted));
    }

    private void UnderRepair()
    {
        count++;

        // The first tick makes count 1, showing "..", then 2 shows "...", then 3 shows ".", and
        // the pattern repeats.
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

    protected override void InitView()
    {
        BindUi(ref _electricalMachineryStateContent, "Follow/ElectricalMachineryStateContent");
    }

    protected override void InitListener()
    {
    }
}
