/*
 * Calls scene components directly by name and inspects the objects they change. ButtonAdaptation
 * sizes AdaptButton, and its Assemble call gives AdaptTarget an outline, a touch receiver, a
 * bounds control and a tooltip child, AdaptTip. ParticleSystem switches particle scaling from
 * Local to Hierarchy on tx2 and tx8. Opening a module sets Ground's outline, the placement of
 * EnvCanvas and the toolkit's profile switches.
 */
using Xunit;

public class SceneToolTests
{
    [Fact]
    public void ButtonAdaptationSizesTheButtonAndAssemblesTheTarget()
    {
        using var app = new App();
        app.Open("PracticeMode", 4);
        var button = app.Run("call ButtonAdaptationSceneComponent UIAdaptation", "inspect AdaptButton");
        Assert.Contains("position (0, 0, -5), euler angles (0, 0, 0), scale (2000, 1000, 500)", button);
        // Adaptation leaves SeeItSayItLabel inactive.
        Assert.StartsWith("SeeItSayItLabel: active False", app.Run("inspect SeeItSayItLabel"));
        var target = app.Run("call ButtonAdaptationSceneComponent Assemble", "inspect AdaptTarget");
        Assert.Contains("children [AdaptTip]", target);
        Assert.Contains("  MeshOutline: ", target);
        Assert.Contains("InteractableEvents [InteractableOnTouchReceiver]", target);
        Assert.Contains("BoundsOverride AdaptTarget", target);
        // The bounds control hides its scale and X rotation handles, and the target is sized by
        // its own bounds.
        Assert.Contains("ShowScaleHandles False, ShowRotationHandleForX False", target);
        Assert.Contains("  NearInteractionTouchableVolume", target);
        var tip = app.Run("inspect AdaptTip");
        Assert.Contains("ToolTipText 巡检点", tip);
        Assert.Contains("ToolTipConnector: Target AdaptTarget", tip);
        Assert.Contains("EntityItem: enabled True, entityName AdaptTip", tip);
    }

    [Fact]
    public void ParticleSystemsFollowTheirParentsScaleOnCall()
    {
        using var app = new App();
        app.Open("PracticeMode", 0, 1);
        // Before the call the particles scale locally, ignoring the scale of their parents.
        Assert.Contains("ParticleSystem: scalingMode Local", app.Run("inspect tx2"));
        app.Run("call ParticleSystemSceneComponent SetZoomFollowParent");
        Assert.Contains("ParticleSystem: scalingMode Hierarchy", app.Run("inspect tx2"));
        Assert.Contains("ParticleSystem: scalingMode Hierarchy", app.Run("inspect tx8"));
    }

    [Fact]
    public void AModuleScenesStartSetsOutlinesCanvasAndToolkitSwitches()
    {
        using var app = new App();
        app.Open("AssessmentMode", 2);
        Assert.Contains("MeshOutline: OutlineWidth 0.005, enabled False", app.Run("inspect Ground"));
        var canvas = app.Run("inspect EnvCanvas");
        Assert.Contains("parent CanvasPos", canvas);
        // EnvCanvas sits under CanvasPos, turned 180 degrees about Y and scaled to a thousandth.
        Assert.Contains("euler angles (0, 180, 0), scale (0.001, 0.001, 0.001)", canvas);
        // Loading the scene turns off the toolkit's diagnostics and spatial awareness.
        Assert.Contains("ActiveProfile Diagnostics False, SpatialAwareness False", app.Run("inspect MixedRealityToolkit"));
    }
}
