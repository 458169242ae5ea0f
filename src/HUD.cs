/*
 * Works out, on each load, where the freeze button sits from the screen size and publishes its
 * centre for other code.
 */
using UnityEngine;

public class HUD : MonoBehaviour
{
    #region Constants
    public const float LifesLabelWidth = 100;
    #endregion

    private static Rect _freezeButtonRect;
    private static float _height;
    private static float _width;

    private float _top;

    #region Public Properties
    public static Vector2 FreezeButtonPosition { get; private set; }
    #endregion

    private void Awake()
    {
        _width = Screen.width;
        _height = Screen.height;
        // The button is a square 0.1 of the screen height wide, with its centre on the right edge.
        // At 1280x720 the centre is (1280, 54), and its y flips to 666 for bottom-up screen
        // coordinates.
        _freezeButtonRect = new Rect(_width - _height*0.05f, _height*0.025f, _height*0.1f, _height*0.1f);
        FreezeButtonPosition = new Vector2
                               {
                                   x = _freezeButtonRect.center.x,
                                   y = Screen.height - _freezeButtonRect.center.y
                               };
    }
}
