/*
 * Declares two callbacks: one receives a selected Building, the other reports a cancellation.
 */
namespace Assets.Scripts.Interfaces
{
    public interface IOnBuildingSelected
    {
        void OnBuildingSelected(BuildingTemplates.Building building);
        void OnBuildingCanceld();
    }
}
