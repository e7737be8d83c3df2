/*
 * Keeps one flag per fish and mirrors each onto that fish object's active state. Start takes the
 * saved flags, or shows all six when nothing is saved, then applies them. Each Show method toggles
 * its fish, applies it and saves the whole set, so a restart sees the change; quitting saves
 * again.
 */
using UnityEngine;

/// <summary>
/// Shows or hides each of the six fish.
/// </summary>
public class Manager_Fish : MonoBehaviour
{
    public bool isGreyFish;
    public bool isCranberryFish;
    public bool isGoldFish;
    public bool isWhiteFish;
    public bool isPurpleFish;
    public bool isOrangeFish;
    public GameObject greyFish;
    public GameObject cranberryFish;
    public GameObject goldFish;
    public GameObject whiteFish;
    public GameObject purpleFish;
    public GameObject orangeFish;

    void Start()
    {
        FishManagerData data = SaveSystem.LoadFishManager();
        if (data != null)
        {
            isGreyFish = data.isGreyFish;
            isCranberryFish = data.isCranberryFish;
            isGoldFish = data.isGoldFish;
            isWhiteFish = data.isWhiteFish;
            isPurpleFish = data.isPurpleFish;
            isOrangeFish = data.isOrangeFish;
        }
        else
        {
            isGreyFish = true;
            isCranberryFish = true;
            isGoldFish = true;
            isWhiteFish = true;
            isPurpleFish = true;
            isOrangeFish = true;
        }

        // The flags reach the objects only here and in the toggles, so setting a flag field alone
        // does not move a fish.
        greyFish.SetActive(isGreyFish);
        cranberryFish.SetActive(isCranberryFish);
        goldFish.SetActive(isGoldFish);
        whiteFish.SetActive(isWhiteFish);
        purpleFish.SetActive(isPurpleFish);
        orangeFish.SetActive(isOrangeFish);
    }

    /// <summary>
    /// Toggles rather than shows: a second call hides the grey fish again.
    /// </summary>
    public void ShowGreyFish()
    {
        isGreyFish = !isGreyFish;
        greyFish.SetActive(isGreyFish);
        Save();
    }

    public void ShowCranberryFish()
    {
        isCranberryFish = !isCranberryFish;
        cranberryFish.SetActive(isCranberryFish);
        Save();
    }

    public void ShowGoldFish()
    {
        isGoldFish = !isGoldFish;
        goldFish.SetActive(isGoldFish);
        Save();
    }

    public void ShowWhiteFish()
    {
        isWhiteFish = !isWhiteFish;
        whiteFish.SetActive(isWhiteFish);
        Save();
    }

    public void ShowPurpleFish()
    {
        isPurpleFish = !isPurpleFish;
        purpleFish.SetActive(isPurpleFish);
        Save();
    }

    public void ShowOrangeFish()
    {
        isOrangeFish = !isOrangeFish;
        orangeFish.SetActive(isOrangeFish);
        Save();
    }

    void OnApplicationQuit()
    {
        SaveSystem.SaveFishManager(this);
    }

    /// <summary>
    /// Writes all six current flags through SaveSystem, the same call made on quit.
    /// </summary>
    private void Save()
    {
        SaveSystem.SaveFishManager(this);
    }
}
