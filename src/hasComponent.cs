using UnityEngine;

public static class hasComponent {
   /// <summary>
   /// True when the object carries at least one component of type T.
   /// </summary>
   public static bool HasComponent<T> (this GameObject flag) where T : Component {
    return flag.GetComponent<T> () != null;
   }
}
