/*
 * Extension that reports whether a GameObject has a component of type T.
 */
using UnityEngine;

public static class hasComponent {
   public static bool HasComponent<T> (this GameObject gameObject) where T : Component {
    return gameObject.GetComponent<T> () != null;
   }
}
