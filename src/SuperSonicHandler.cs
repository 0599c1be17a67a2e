using UnityEngine;

//to reach the SuperSonic video offers through any script
//call : SuperSonicHandler.Instance.LaunchOffer();

//a class interface for the SuperSonic offer handler
public class SuperSonicHandler
{
    private static SuperSonicHandlerImplementation mInstance = null;

    // This is lazy initialized singleton
    public static SuperSonicHandlerImplementation Instance
    {
        get
        {
            //if instance of this object doesnt exists
            if (mInstance == null)
            {
                //intialize this very object as normal gameobject
                GameObject handlerObject = new GameObject();

                //abit trivial, but name this object
                handlerObject.name = "SuperSonicHandlerImplementation";

                //add this very class as a component
                mInstance = handlerObject.AddComponent<SuperSonicHandlerImplementation>();

                // Add destroy callback manually because MonoBehavior can't have
                // static member constructor.
                mInstance._DestroyCallBack = OnDestroyCallBack;
            }

            return mInstance;
        }
    }

    /// <summary>
    /// Clears the static reference when the component is destroyed, so the next access builds a
    /// fresh instance.
    /// </summary>
    static void OnDestroyCallBack()
    {
        mInstance = null;
    }
}
