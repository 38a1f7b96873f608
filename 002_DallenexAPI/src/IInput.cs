/*
 * Input source contract exposing an id, current and last positions, movement deltas, duration and
 * camera.
 */
using UnityEngine;

public interface IInput {
    Vector2 LastPosition();
    Vector2 GetPosition();
    Vector2 DeltaMovement();
    Vector2 SmoothDeltaMovement();
    Vector2 GlobalMovement();
    bool IsConsideredClick();
    void Update();
    int getId();
    float GetDuration();
    CameraInputHandler GetInputCamera();
}
