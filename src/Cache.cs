/*
 * Pairs a sprite with the time it was stored. The static helpers edit a dictionary the caller
 * owns: adding a name that is already cached throws, and updating a name that is missing throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Cache
{
    public DateTime dateStored;
    public Sprite sprite;

    public static void AddImageToCache(string imageName, DateTime dateStored, Sprite sprite, Dictionary<string, Cache> imageCache)
    {
        imageCache.Add(imageName, new Cache { dateStored = dateStored, sprite = sprite });
    }

    public static void UpdateImageCache(string imageName, DateTime dateStored, Sprite sprite, Dictionary<string, Cache> imageCache)
    {
        imageCache[imageName].dateStored = dateStored;
        imageCache[imageName].sprite = sprite;
    }
}
