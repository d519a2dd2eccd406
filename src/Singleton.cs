/*
 * Keeps one static instance of T, set in Awake or found in the scene on first access.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    
    public static T Instance
    {
        get
        {
            // 인스턴스가 없을 경우 씬에서 자동으로 찾기
            if (instance == null)
            {
                SetupInstance();
            }

            return instance;
        }
    }
    
    private void Awake()
    {
        // Each Awake overwrites the stored instance.
        instance = this as T;
    }

    private static void SetupInstance()
    {
        // Yields null when no T exists in the scene.
        instance = FindObjectOfType<T>();
    }
}
