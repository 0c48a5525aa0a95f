/*
 * Turns touch input into first-person aiming and jumping on the sibling FPSController, and fires
 * through the sibling GunHanddle when down is called. Awake caches both components, Start sizes
 * the drag area to the full screen, and Update aims from a single-touch drag each frame. OnGUI
 * draws the touch regions.
 */
using ControlFreak2;
using UnityEngine;

[RequireComponent(typeof(FPSController))]
public class FPSInputController : MonoBehaviour
{
    GunHanddle gunHanddle;

    private FPSController FPSmotor;

    public bool touchMoveEnable = false;
    public TouchScreenVal touchMove;
    public TouchScreenVal moveHorizontal;
    public TouchScreenVal touchShoot;
    public TouchScreenVal touchZoom;

    public Texture2D ImgButton;

    /// <summary>
    /// This variable will help you with multiplying the touch position
    /// So you can adjust the player sensibility by using it
    /// </summary>
    public float TouchSensMult = 0.05f;


    public bool enable = true;



    // Use this for initialization
    private void Start()
    {
        Application.targetFrameRate = 60;

        // The drag area covers the whole screen, so a drag anywhere can aim.
        moveHorizontal.ButtonArea.width = Screen.width;
        moveHorizontal.ButtonArea.height = Screen.height;
    }

    void Awake()
    {
        FPSmotor = GetComponent<FPSController>();
        gunHanddle = GetComponent<GunHanddle>();
    }

    public void down()
    {
        Debug.Log("down called !");
        // enable stays false until up sets it back.
        enable = false;
        gunHanddle.Shoot();
    }

    public void up()
    {
        Debug.Log("up called !");
        enable = true;
    }

    private void Update()
    {
        // Aiming only happens with exactly one touch; with none or several, aim is zeroed.
        if (CF2Input.touchCount == 1)
        {
            Vector2 result = moveHorizontal.OnDragDirection(true);
            // Vertical drag is inverted before scaling; a drag of (20, 10) gives aim (1, -0.5) at
            // the default 0.05.
            FPSmotor.Aim(new Vector2(result.x, -result.y) * TouchSensMult);

            touchMove.OnTouchDirection(false);

            FPSmotor.Jump(CF2Input.GetButton("Jump"));


        }
        else
        {
            FPSmotor.Aim(new Vector2(0f, 0f));
        }
    }


    #region GUI Labels
    void OnGUI()
    {
        if (touchMoveEnable)
        {
            touchMove.Draw();
        }

        moveHorizontal.Draw();
    }
    #endregion


}
