/*
 * Forces a full garbage collection on every frame number divisible by frameFreq, which must be
 * nonzero.
 */
using UnityEngine;

internal class GarbageCollectManager : MonoBehaviour
{
	public int frameFreq = 30;                                  //call GC.Collect() every frameFreq frames
    
    void Update () {
        if((Time.frameCount % frameFreq) == 0) {
            System.GC.Collect();
        }
    }

}
