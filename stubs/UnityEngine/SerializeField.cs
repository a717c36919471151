// Stand-in for Unity's SerializeField: a private field that the scene fills and Instantiate copies.
using System;

namespace UnityEngine;

public class SerializeField : Attribute
{
}
