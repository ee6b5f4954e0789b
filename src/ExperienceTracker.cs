/*
 * Counts fragments and turns every five into one experience point, which SpendExpPoint removes
 * again.
 */
using UnityEngine;

public class ExperienceTracker : MonoBehaviour
{
    private static ExperienceTracker instance;
    private int plLevel = 0;
    private int fragmentCount = 0;
    private int expPointCount = 0;
    private int limitFragmentCount = 5;

    public static ExperienceTracker Instance => instance;

    private void Awake()
    {
        instance = this;
    }
    
    public void AddFragment()
    {
        fragmentCount += 1;
        Debug.Log("Fragment added");
        // Example: the fifth call brings the count to 5, which is more than 4, so a point is added
        // and the count goes back to 0.
        if(fragmentCount > limitFragmentCount-1)
        {
            expPointCount +=1;
            fragmentCount = 0;
        }
    }
    public void SpendExpPoint()
    {
        expPointCount -= 1;
    }
}
