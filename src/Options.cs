/*
 * Shows and toggles the speed unit kept in Level, where 0 displays KMH and 1 displays MPH.
 */
using UnityEngine;

public class Options : MonoBehaviour
{       
    public UILabel metrics;
     
    void Start()
    {                      
        metrics.text = Level.GetSpeed() == 0 ? "KMH" : "MPH";
    }
    
    //true if right, false if left
    public void ChangeMetrics(bool right)
    {
        // Either arrow flips 0 and 1; the right argument does not change the result.
        if (Level.GetSpeed() == 0)
        {
            metrics.text = "MPH";
            Level.SetSpeed(1);
        }
        else
        {
            metrics.text = "KMH";
            Level.SetSpeed(0);
        }
    }
}
