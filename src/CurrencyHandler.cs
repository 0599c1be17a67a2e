using UnityEngine;

public class CurrencyHandler
{
    public CurrencyHandler()
    {
    }

    private static CurrencyHandlerImplementation mInstance = null;

    // This is lazy initialized singleton
    public static CurrencyHandlerImplementation Instance
    {

        // The implementation is created on first access. Its Start runs later, on its first frame.
        get
        {
            //if instance of this object doesnt exists
            if (mInstance == null)
            {
                //intialize this very object as normal gameobject
                GameObject handlerObject = new GameObject();

                //abit trivial, but name this object
                handlerObject.name = "CurrencyHandlerImplementation";

                //add this very class as a component
                mInstance = handlerObject.AddComponent<CurrencyHandlerImplementation>();

                // Add destroy callback manually because MonoBehavior can't have
                // static member constructor.
                mInstance._DestroyCallBack = OnDestroyCallBack;

            }

            return mInstance;
        }
    }

    /// <summary>
    /// Clears the reference on destroy so the next access creates a new handler.
    /// </summary>
    static void OnDestroyCallBack()
    {
        if (mInstance != null)
        {
            mInstance = null;
        }
    }
}
