using System;

/// <summary>
/// One lobby banner as the server sends it.
/// </summary>
[Serializable]
public class BNEntity
{
}
