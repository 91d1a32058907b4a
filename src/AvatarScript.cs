using AssemblyCSharp;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's picture: the server's texture for the avatar key where TextureManager holds
/// one, else the built-in sprite for the avatar type.
/// </summary>
public class AvatarScript : MonoBehaviour
{
    public Image imageAvatar;
    public List<Sprite> avatarSprites = new List<Sprite>();

    public void LoadAvatar(string avatar, int avatarType)
    {
        if (TextureManager.IsInitialized && avatar != null && TextureManager.MapTexture.ContainsKey(avatar))
        {
            var texture = TextureManager.MapTexture[avatar];
            imageAvatar.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
        }
        else if (avatarType >= 0 && avatarType < avatarSprites.Count)
        {
            imageAvatar.sprite = avatarSprites[avatarType];
        }
    }
}
