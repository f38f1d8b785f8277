/// <PRE>
/// The script automatically animates the display to its default value when the program starts.
/// </PRE>

using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// This animation script allows the camera model to start from the specified angle and end with the set target azimuth and height.
/// </summary>

/// <remarks>
/// Used to create the introductory animation at the start of a program.
/// </remarks>

/// <remarks>
/// 使用本脚本使显示画面自动回到初始的默认值.
/// </remarks>

[Serializable]
public class introAnim : MonoBehaviour
{
    /// <summary>
    /// Counted in whole turns: startRotation is targetRotation plus _angle × 360, so 1 spins the
    /// rig one full turn, e.g. from 390° down to 30°.
    /// </summary>
    public float _angle = 1; /*!< The angle between the camera target north direction and starts at */
    public float _distance = 4.0f; /*!< Distance between the camera and the center of the target */
    public float _height = 3.5f; /*!< The camera's height from the target */
    public float animTime = 1.2f; /*!< Playing time of the animation */
    private float startDistance; /*!< Not used*/
    private float targetRotation; /*!< Azimuth camera transition completed */
    private float startRotation; /*!< Starts at the camera's azimuth angle */
    private GameObject vp; //Target Camera
    private System.Object mc; //Main camera
    bool initFlag = false; /*!< *Ensure that the animation is only playing once */
    /// <summary>
    /// End height for Update's easing; together with mctpz it also sets the orbit distance when the
    /// animation finishes.
    /// </summary>
    float mctpy; /*!<Starting camera height */
    float mctpz; /*!<Starting camera distance */
    /// <summary>
    /// Until intro sets it, the first Update sees lerp above 1 (at Time.time 0, 100 / 1.2 ≈ 83) and
    /// runs the finishing branch at once.
    /// </summary>
    float startTime = -100;
    /// <summary>
    /// Caches the camera before any intro call; OnLevelWasLoaded runs intro, which reads mc at
    /// once, and can come before Start while this script is off, so it is cached on Awake.
    /// </summary>
    public virtual void Awake()
    {
        mc = GameObject.Find("Main Camera");
    }
    /// <summary>
    /// Unity sends this after each scene load, so every load restarts the animation.
    /// </summary>
    public virtual void OnLevelWasLoaded()
    {
        intro();
    }
    /// <summary>
    /// Sets up the start pose: moves the camera to the viewPoint, parents it to this rig, records
    /// its local offsets as end values, then puts it at the start offset and starts the clock for
    /// Update.
    /// </summary>
    public virtual void intro()
    {
        ((MonoBehaviour)UnityRuntimeServices.Invoke(mc, "GetComponent", new object[] {typeof(Cameraorbit)}, typeof(MonoBehaviour))).enabled = false; //禁用mc上的轨道脚本
        // Clearing the flag lets Update run the animation again; the orbit script stays off until
        // Update's finishing branch turns it back on.
        initFlag = false;
        vp = GameObject.Find("viewPoint");
        if (vp) {
            float px = vp.transform.position.x; //viewpoint的坐标
            float py = vp.transform.position.y;
            float pz = vp.transform.position.z;
            // Pushes z out by 0.24 times the point's horizontal distance from the world origin; a
            // viewPoint at (3, 1, 4) gives (3, 1, 5.2).
            Vector3 tVector = new Vector3(px, py, pz + 0.24f*Mathf.Sqrt(px*px + pz*pz));
            RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(mc,"transform"), "position", tVector);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[] {
                new UnityRuntimeServices.MemberValueTypeChange(mc, "transform",
                    UnityRuntimeServices.GetProperty(mc, "transform"))});  //让mc先运动到Pos(原轨道中的default位置)
            // Only the rig's height changes, to the viewPoint's y; its x and z stay.
            Vector3 tvp = transform.position;
            tvp.y = py;
            transform.position = tvp; //调整坐标到viewpoint高度
            
            Vector3 thp = vp.transform.position;
      
            RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(mc,"transform"), "position", thp);
            UnityRuntimeServices.PropagateValueTypeChanges(
                    new UnityRuntimeServices.ValueTypeChange[] {
                    new UnityRuntimeServices.MemberValueTypeChange(mc, "transform",
                        UnityRuntimeServices.GetProperty(mc, "transform"))});   //让mc到达viewpoint位置
                        // The viewPoint must carry a passParams component; a nonzero param becomes
                        // the orbit script's distanceMin, while zero leaves distanceMin as it was.
                        float minDistance = ((passParams)vp.GetComponent(typeof(passParams))).param; 
                        if (minDistance != 0) 
                        {
                            RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(mc, "GetComponent", new object[] {typeof(Cameraorbit)}, typeof(MonoBehaviour)), 
                            "distanceMin", minDistance);
                        }

        }
        else {Debug.Log("vp not found");}   

        
        // Direction from the camera to the rig; its yaw is the end rotation, e.g. a camera
        // straight behind the rig on −z gives (0, 0, d) and a yaw of 0.
        var toRig = RuntimeServices.InvokeBinaryOperator("op_Subtraction", transform.position, 
            UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mc,"transform"), "position"));
            targetRotation= Quaternion.LookRotation((Vector3)toRig).eulerAngles.y;

            // Turns the rig to that yaw now, keeping its x and z tilt, before the camera is
            // attached.
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, targetRotation, transform.rotation.eulerAngles.z);
        // Parenting the camera to the rig makes turning the rig swing the camera around it, and
        // makes its localPosition an offset from the rig.
        RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(mc,"transform"), "parent", transform);
        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(mc, "transform", UnityRuntimeServices.GetProperty(mc, "transform"))});
        

        // Read after parenting, so these are the camera's offsets from the rig, the values the
        // animation ends on.
        mctpy = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mc,"transform"),"localPosition"),"y"));
        mctpz = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mc,"transform"),"localPosition"),"z"));
        
        // Start offset: _height above the rig and _distance along its local z.
        Vector3 localVector = new Vector3(0, _height, _distance);
        RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(mc,"transform"), "localPosition", localVector);
        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(mc, "transform", UnityRuntimeServices.GetProperty(mc, "transform"))});
	    //放到目标高度distance处，由于mc是tp的子物体，所以显示结果是离viewpoint显示的输出有些偏移          
        startRotation = targetRotation + _angle * 360; //设置动画初始状态
        // Update measures lerp from this moment.
        startTime = Time.time;    

    }
    /// <summary>
    /// Eases the rig's yaw and the camera's local height and depth from the start pose to the
    /// recorded one over animTime seconds, then hands the camera back to the orbit script.
    /// </summary>
    public virtual void Update()
    {
        if (initFlag) return;
        // Fraction of the animation done; with animTime 1.2, 0.6 seconds after intro gives 0.5.
        float lerp = (Time.time - startTime) / animTime;
        // The finishing branch runs once: the flag stops later frames until intro runs again.
        if (lerp > 1) {
            initFlag = true;
            // Both distance and x receive the camera's distance from the rig in the y–z plane,
            // e.g. mctpy 3 and mctpz 4 give 5.
            RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(mc, "GetComponent", new object[] {typeof(Cameraorbit)}, typeof(MonoBehaviour)),
 "distance",  (Mathf.Sqrt(mctpy*mctpy + mctpz*mctpz)));
            RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(mc, "GetComponent", new object[] {typeof(Cameraorbit)}, typeof(MonoBehaviour)),
 "x", (Mathf.Sqrt(mctpy*mctpy + mctpz*mctpz)));
            // The orbit script's init is called with these values already set, and only then is
            // the script enabled.
            UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(mc, "GetComponent", new object[] {typeof(Cameraorbit)}, typeof(MonoBehaviour)), "init", new object[0], typeof(MonoBehaviour));
            ((MonoBehaviour)UnityRuntimeServices.Invoke(mc, "GetComponent", new object[] {typeof(Cameraorbit)}, typeof(MonoBehaviour))).enabled = true;
            // Calls the ShowDiv function of the web page hosting the player, passing "0".
            Application.ExternalCall("ShowDiv", new object[] {"0"});
            // Unparenting leaves the camera at its world position, free of the rig for the orbit
            // script.
            RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(mc,"transform"), "parent", null);
            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[]{new UnityRuntimeServices.MemberValueTypeChange(mc, "transform", UnityRuntimeServices.GetProperty(mc, "transform"))});
            //断开绑定
            return;
        }
        // Eases yaw from start to target; with _angle 1 this is a whole turn that ends on the same
        // facing it began with.
        float rotloc = Mathf.SmoothStep(startRotation, targetRotation, lerp);
        Vector3 localEulerAngles = transform.eulerAngles;
        localEulerAngles.y = rotloc;
        transform.eulerAngles = localEulerAngles;

        // Height goes from _height at lerp 0 to mctpy at lerp 1.
        float currHeight = Mathf.SmoothStep(_height, mctpy, lerp);
        // localPosition is a struct, so setting y on the fetched value only moves the camera once
        // the propagate call writes it back.
        object localPosition = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mc,"transform"),"localPosition");
        RuntimeServices.SetProperty(localPosition, "y", currHeight);
        UnityRuntimeServices.PropagateValueTypeChanges(
            new UnityRuntimeServices.ValueTypeChange[]{
                new UnityRuntimeServices.MemberValueTypeChange(UnityRuntimeServices.GetProperty(mc, "transform"), "localPosition", localPosition), 
                new UnityRuntimeServices.MemberValueTypeChange(mc, "transform", UnityRuntimeServices.GetProperty(mc, "transform"))});
                
        // The start depth takes the sign of the end depth, so the camera stays on one side of the
        // rig, e.g. mctpz −3 with _distance 4 eases from −4 to −3.
        if (mctpz > 0) {
            float currDistance = Mathf.SmoothStep(_distance, mctpz, lerp);
            localPosition = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mc,"transform"),"localPosition");
            RuntimeServices.SetProperty(localPosition, "z", currDistance);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]{
                    new UnityRuntimeServices.MemberValueTypeChange(UnityRuntimeServices.GetProperty(mc, "transform"), "localPosition", localPosition), 
                    new UnityRuntimeServices.MemberValueTypeChange(mc, "transform", UnityRuntimeServices.GetProperty(mc, "transform"))});
        }
        else {
            float currDistance = Mathf.SmoothStep(-_distance, mctpz, lerp);
            localPosition = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(mc,"transform"),"localPosition");
            RuntimeServices.SetProperty(localPosition, "z", currDistance);
            UnityRuntimeServices.PropagateValueTypeChanges(
                new UnityRuntimeServices.ValueTypeChange[]{
                    new UnityRuntimeServices.MemberValueTypeChange(UnityRuntimeServices.GetProperty(mc, "transform"), "localPosition", localPosition), 
                    new UnityRuntimeServices.MemberValueTypeChange(mc, "transform", UnityRuntimeServices.GetProperty(mc, "transform"))});
        }
        // Keeps the camera pointed at the rig's origin while it moves.
        UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(mc, "transform"), "LookAt", new object[] {transform}, typeof(MonoBehaviour));
        
        


    }
    /// <summary>
    /// Empty; nothing in this class calls it.
    /// </summary>
    public virtual void Main()
    {
    }
}
