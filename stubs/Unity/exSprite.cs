// Stand-in of ex2D's exSprite: a plain component; its picture is renderer.material.mainTexture.
using UnityEngine;

public class exSprite : Component { }
