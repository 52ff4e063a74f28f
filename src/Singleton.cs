using UnityEngine;

/// <summary>
/// One shared instance of T, made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }
}

public class TSingletonI<T> : Singleton<T> where T : class, new()
{
}

public delegate void CallBack_Void();

public delegate void MsgLineCallback(GameObject go);
