// This script is used to rescale the mesh to the aspect ratio of the texture
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class rescaleTest : MonoBehaviour
{
    public Texture tex;
    public GameObject go;
    private Vector3 imgratio;
    /// <summary>
    /// Starts at (1, 1, 1), and z is never changed, so meshscale always gets a z of 1.
    /// </summary>
    public rescaleTest() {
        imgratio = Vector3.one;
    }

    public virtual void OnGUI()
    {
        
        // Fixed screen rectangle in pixels from the top-left corner.
        Rect rect = new Rect(6,406,96,36);
        if (GUI.Button(rect, "rescale")) {
            float th = tex.height;
            float tw = tex.width;
            // Square roots keep x × y = 1, so the area stays the same while the shape matches the
            // texture, e.g. 400 × 100 gives x = 2, y = 0.5.
            imgratio.x = (Mathf.Sqrt(tw/th));
            imgratio.y = (Mathf.Sqrt(th/tw));
            Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("x = ", imgratio.x), " y = "), imgratio.y));
            // The field is replaced by the object named plane111, which must exist and have a
            // Bendmod2 component with meshscale.
            go = GameObject.Find("plane111");
            UnityRuntimeServices.Invoke(go.GetComponent("Bendmod2"), "meshscale", new object[] {imgratio}, typeof(MonoBehaviour));
            GameObject rotator = GameObject.Find("rotator");
            Component o = rotator ? rotator.GetComponent("ObjectRotator") : null;
            // The rotator is optional.
            if (o)
                UnityRuntimeServices.Invoke(o, "setRatio", new object[] {imgratio}, typeof(MonoBehaviour));
        }
    }//the gui for rescaling displayobject 
    public virtual void Main()
    {
    }
}
