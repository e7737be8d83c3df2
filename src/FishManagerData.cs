/*
 * Serializable snapshot of six fish flags, copied from a fish manager at construction. Each field
 * mirrors the manager's flag of the same name at that moment, so later changes need a new
 * snapshot.
 */
using UnityEngine;

[System.Serializable] 
public class FishManagerData
{
    public bool isGreyFish;
    public bool isCranberryFish;
    public bool isGoldFish;
    public bool isWhiteFish;
    public bool isPurpleFish;
    public bool isOrangeFish;
    
    public FishManagerData(Manager_Fish fishManager)
    {
        isGreyFish = fishManager.isGreyFish;
        isCranberryFish = fishManager.isCranberryFish;
        isGoldFish = fishManager.isGoldFish;
        isWhiteFish = fishManager.isWhiteFish;
        isPurpleFish = fishManager.isPurpleFish;
        isOrangeFish = fishManager.isOrangeFish;
    }
}
