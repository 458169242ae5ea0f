using UnityEngine;

/// <summary>
/// Turns the player's pointer into drags. While button 0 is held, each frame raises the pointer's
/// move since the last frame; after release the last move goes on, smaller each frame, with fading
/// set, until it is under a pixel.
/// </summary>
public class InputController : MonoBehaviour
{
    public delegate void DragHandler(Vector2 delta, bool fading);

    private const float FadeFactor = 0.9f;

    private bool _isHeld;
    private Vector2 _lastPosition;
    private Vector2 _lastDelta;

    public event DragHandler Drag;

    private void Update()
    {
        Vector2 position = Input.mousePosition;
        if (Input.GetMouseButton(0))
        {
            _lastDelta = Vector2.zero;
            if (_isHeld)
            {
                _lastDelta = position - _lastPosition;
                RaiseDrag(_lastDelta, false);
            }
            _isHeld = true;
            _lastPosition = position;
            return;
        }

        // Once the move is under a pixel it only shrinks, so nothing more is raised.
        _isHeld = false;
        _lastDelta = _lastDelta * FadeFactor;
        if (_lastDelta.magnitude >= 1)
        {
            RaiseDrag(_lastDelta, true);
        }
    }

    private void RaiseDrag(Vector2 delta, bool fading)
    {
        if (Drag != null)
        {
            Drag(delta, fading);
        }
    }
}
