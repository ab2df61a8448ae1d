/*
 * Orders colliders by squared distance from a fixed transform, nearest first, for non-generic
 * sorts such as Array.Sort.
 */
using System.Collections;
using UnityEngine;

public class DistanceComparer : IComparer  {

    Transform compareTransform;
    
    public DistanceComparer( Transform compTransform ){
        compareTransform = compTransform;
    }
    
    public int Compare(object x, object y) {
        
        Collider a = x as Collider;
        Collider b = y as Collider;

        // Squared magnitudes keep the same order as distances without taking a square root.
        float distanceA = (a.transform.position - compareTransform.position).sqrMagnitude;
        float distanceB = (b.transform.position - compareTransform.position).sqrMagnitude;

        return distanceA.CompareTo(distanceB);
    }
}
