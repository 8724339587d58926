/*
 * Shows the garage stage on entry, with ShowStage hiding every other stage first.
 */
namespace LevelStates
{
    public class GarageState : BaseState
    {
        public GarageState()
        {
        }

        public override void Enter()
        {
            base.Enter();

            ShowStage((int)StageType.Garage);
        }
    }
}
