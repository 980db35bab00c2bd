using System;
using UnityEngine;
using DragonBones;
using DragonBones.Objects;
using Com.Viperstudio.Geom;

namespace DragonBones.Display{

/// <summary>
/// IDisplayBridge renders your engine's display object.
/// </summary>
public interface IDisplayBridge{

/// <summary>
/// The visibility.
/// </summary>
bool Visible{ get; set;}
/// <summary>
/// The display object.
/// </summary>
/// <returns>The display.</returns>
object Display{ get; set;}

/// <summary>
/// Releases all resources.
/// </summary>
void Dispose();

/// <summary>
/// Updates the display transform.
/// </summary>
/// <param name="matrix">Matrix.</param>
/// <param name="transform">Object transform.</param>
void UpdateTransform(Matrix matrix, DBTransform transform);

/// <summary>
/// Updates the display color.
/// </summary>
/// <param name="aOffset">a offset</param>
/// <param name="rOffset">r offset</param>
/// <param name="gOffset">g offset.</param>
/// <param name="bOffset">b offset.</param>
/// <param name="aMultiplier">The a multiplier.</param>
/// <param name="rMultiplier">The r multiplier.</param>
/// <param name="gMultiplier">The g multiplier.</param>
/// <param name="bMultiplier">The b multiplier.</param>
void UpdateColor(float aOffset, float rOffset, float gOffset, float bOffset, float aMultiplier, float rMultiplier, float gMultiplier, float bMultiplier);

/// <summary>
/// Updates the blend mode.
/// </summary>
/// <param name="blendMode">Blend mode.</param>
void UpdateBlendMode(string blendMode);

/// <summary>
/// Adds the child to the parent container.
/// </summary>
/// <param name="container">Parent container.</param>
/// <param name="index">Add at index.</param>
void AddDisplay(object container, float index = -1f);

/// <summary>
/// Remove the display from the display list.
/// </summary>
void RemoveDisplay();
    }
}
