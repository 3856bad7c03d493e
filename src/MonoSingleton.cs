using UnityEngine;

/// <summary>
/// The scene's one instance of T, made on a new GameObject when the scene has none.
/// </summary>
public class MonoSingleton<T> : MonoBase where T : MonoSingleton<T>
{
    private static T instance;

    public static T Get
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
