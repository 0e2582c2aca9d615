/// <summary>
/// A step that invokes each configured action, in array order, when run and reports done at once.
/// </summary>
public class ActionDelegateCinematicStep : CinematicStepBase {

    [UnityEngine.SerializeField]
    private System.Action[] actionList;

    public override void RunStep(CinematicManager manager) {
        for (int i = 0; i < actionList.Length; i++)
            actionList[i]();
    }

    public override bool IsDone() {
        return true;
    }
}
