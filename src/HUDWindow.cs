/*
 * Base for menu windows. Subclasses call BaseAwake and BaseStart to hook vertical camera scrolling
 * by drag and the store's Back event.
 */
using UnityEngine;

public class HUDWindow : MonoBehaviour
{
    protected Camera Camera;
    protected float CameraMaxYPosition;
    protected float CameraMinYPosition;
    protected InputController Input;


    public void BaseAwake()
    {
        Input = GetComponent<InputController>();
        Input.Drag += OnDrag;
        Camera = Camera.mainCamera;
        CameraMaxYPosition = Camera.transform.position.y;
    }

    public void BaseStart()
    {
        StoreHUD.Instance.Back += LoadMenu;
    }

    public void BaseUpdate()
    {
    }

    private void OnDrag(Vector2 delta, bool fading)
    {
        // A drag of one full screen height moves the camera 20 units. The result is clamped
        // between CameraMinYPosition and the starting y, which BaseAwake stores as the maximum.
        var y = Camera.transform.position.y - delta.y * (20f / Screen.height);
        y = Mathf.Clamp(y, CameraMinYPosition, CameraMaxYPosition);
        Camera.transform.position = new Vector3(Camera.transform.position.x, y, Camera.transform.position.z);
    }

    // static members
    private static void LoadMenu()
    {
        if (Common.Sound)
        {
            Audio.Click(true);
        }
        StoreHUD.Instance.Active = false;
        Main.LoadMainMenu(true);
    }
}
