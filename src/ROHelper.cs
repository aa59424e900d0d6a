/*
 * Stateless helpers shared across the game for several jobs: string and CSV parsing, Transform and
 * colour tweaks, bounds and rect geometry, texture and sprite loading, one-shot audio,
 * aspect-ratio adjustment, camera viewport conversions, timestamps, angle stepping and UI canvas
 * conversions. Almost every method reads only its arguments plus Unity globals such as Screen,
 * Camera.main and DateTime.UtcNow, so the methods can be called in any order. The only shared
 * state is the mutable static uiScreenSize. The geometry helpers build on each other:
 * TransformBounds and InverseTransformBounds use GetCorners, which uses Times, and Intersets2D and
 * Rect turn 3D Bounds into 2D Rects by dropping z.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;



public static class ROHelper
{
    public enum ViewPortPositionType
    {
        CENTER,
        TOP_CENTER,
        TOP_RIGHT,
        TOP_LEFT,
        BOTTOM_CENTER,
    }

    /// <summary>
    /// Only an empty string or exactly "0" counts as empty; " 0" and "00" return false because only
    /// an exact match is tested.
    /// </summary>
    public static bool IsStringEmptyOr0(string s)
    {
        if (s.Length <= 0)
        {
            return true;
        }

        if (s.Equals("0"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns 0 for empty input and also for text that int.TryParse rejects, because TryParse
    /// writes 0 to result on failure, so "abc" and "0" look the same to callers.
    /// </summary>
    public static int ParseInt(string s)
    {
        if (s.Length <= 0)
        {
            return 0;
        }

        int result = 0;
        int.TryParse(s, out result);
        return result;
    }

    /// <summary>
    /// Row 0 is the header, and each later row becomes a dictionary keyed by header cell;
    /// [["id","name"],["1","a"]] gives one entry {id:1, name:a}. Fewer than two rows gives an empty
    /// list. A repeated header name keeps the later column's value, and cells beyond the header
    /// length are dropped. A row shorter than the header throws IndexOutOfRangeException.
    /// </summary>
    public static List<Dictionary<string, string>> ConvertCsvListToListWithAttributes(List<string[]> list)
    {
        var csvList = new List<Dictionary<string, string>>();
        if (list.Count <= 1)
        {
            return csvList;
        }
        string[] attributes = list[0];
        for (int i = 1; i < list.Count; i++)
        {
            Dictionary<string, string> tDic = new Dictionary<string, string>();
            string[] content = list[i];
            for (int x = 0; x < attributes.Length; x++)
            {
                tDic[attributes[x]] = content[x];
            }
            csvList.Add(tDic);
        }
        return csvList;
    }

    /// <summary>
    /// Returns the existing T when there is one and adds one otherwise, so repeated calls never
    /// stack duplicate components.
    /// </summary>
    public static T AddOrGetComponent<T>(this GameObject obj) where T : Component
    {
        if (obj.GetComponent<T>() != null)
        {
            return obj.GetComponent<T>();
        }
        else
        {
            return obj.AddComponent<T>();
        }
    }

    /// <summary>
    /// Both indices must be below Count; otherwise the list is left unchanged and no error is
    /// raised.
    /// </summary>
    public static void ListPlaceIndexTo<T>(this List<T> self, int originalIndex, int toIndex)
    {
        if (self.Count > originalIndex && self.Count > toIndex)
        {
            T thisObj = self[originalIndex];
            self.Insert(toIndex, thisObj);
            self.RemoveAt(toIndex <= originalIndex ? originalIndex + 1 : originalIndex);
        }
    }

    /// <summary>
    /// Public mutable static, so any caller can overwrite it for every other user.
    /// </summary>
    [HideInInspector] public static Vector2 uiScreenSize = new Vector2(1242f, 2280f);

    /// <summary>
    /// Compares only x and y and ignores z extents; allowInverse true lets rects with negative size
    /// still test.
    /// </summary>
    public static bool Intersets2D(Bounds a, Bounds b)
    {
        Rect rectA = new Rect();
        rectA.size = a.size;
        rectA.center = a.center;

        Rect rectB = new Rect();
        rectB.size = b.size;
        rectB.center = b.center;
        return rectA.Overlaps(rectB, true);
    }

    /// <summary>
    /// Reads, edits and writes back the position because Transform.position returns a Vector3
    /// struct copy, so a field cannot be assigned on the property directly.
    /// </summary>
    public static void SetPositionX(this Transform self, float x)
    {
        Vector3 pos = self.position;
        pos.x = x;
        self.position = pos;
    }

    public static void SetPositionY(this Transform self, float y)
    {
        Vector3 pos = self.position;
        pos.y = y;
        self.position = pos;
    }

    public static void SetPositionZ(this Transform self, float z)
    {
        Vector3 pos = self.position;
        pos.z = z;
        self.position = pos;
    }

    /// <summary>
    /// Uses the same copy, edit and assign pattern for the Color struct; the RGB channels stay as
    /// they were.
    /// </summary>
    public static void SetAlpha(this SpriteRenderer self, float a)
    {
        Color c = self.color;
        c.a = a;
        self.color = c;
    }

    /// <summary>
    /// Linear interpolation without clamping: ratio 0 gives pA, 1 gives pB, and 1.5 lies half a
    /// segment past pB.
    /// </summary>
    public static Vector3 GetRatioPositionBetweenPointAPointB(Vector3 pA, Vector3 pB, float ratio)
    {
        Vector3 line = pB - pA;
        return pA + line * ratio;
    }

    /// <summary>
    /// Draws the four edges in the XY plane at z 0 for t seconds, one line per side.
    /// </summary>
    public static void DebugDrawRect(Rect rect, Color c, float t)
    {
        Debug.DrawLine(new Vector3(rect.x, rect.y), new Vector3(rect.x + rect.width, rect.y), c, t);
        Debug.DrawLine(new Vector3(rect.x, rect.y + rect.height), new Vector3(rect.x + rect.width, rect.y + rect.height), c, t);
        Debug.DrawLine(new Vector3(rect.x, rect.y), new Vector3(rect.x, rect.y + rect.height), c, t);
        Debug.DrawLine(new Vector3(rect.x + rect.width, rect.y), new Vector3(rect.x + rect.width, rect.y + rect.height), c, t);
    }

    /// <summary>
    /// Returns the world-space axis-aligned box that holds all eight transformed corners, so a
    /// rotated box grows; a unit square turned 45° about z gets an x and y size of about 1.41.
    /// Starting from the transformed center with zero size does not change the result, because the
    /// center lies inside the corners.
    /// </summary>
    public static Bounds TransformBounds(this Transform self, Bounds bounds)
    {
        var center = self.TransformPoint(bounds.center);

        var points = GetCorners(bounds);

        var res = new Bounds(center, Vector3.zero);

        foreach (var point in points)
        {
            res.Encapsulate(self.TransformPoint(point));
        }

        return res;
    }

    /// <summary>
    /// Works like TransformBounds in the reverse direction, mapping world-space bounds into this
    /// transform's local space.
    /// </summary>
    public static Bounds InverseTransformBounds(this Transform self, Bounds bounds)
    {
        var center = self.InverseTransformPoint(bounds.center);

        var points = GetCorners(bounds);

        var res = new Bounds(center, Vector3.zero);

        foreach (var point in points)
        {
            res.Encapsulate(self.InverseTransformPoint(point));
        }

        return res;
    }

    /// <summary>
    /// Builds the eight corners by taking plus or minus half the size on each axis. For center
    /// (1,0,0) and size (2,2,2), x is 0 or 2 and y and z are -1 or 1. With includePosition false
    /// the center is ignored and the corners sit around the origin.
    /// </summary>
    public static List<Vector3> GetCorners(this Bounds obj, bool includePosition = true)
    {
        var res = new List<Vector3>();

        for (int i = -1; i <= 1; i += 2)
        {
            for (int j = -1; j <= 1; j += 2)
            {
                for (int k = -1; k <= 1; k += 2)
                {
                    res.Add((includePosition ? obj.center : Vector3.zero) + Times(obj.size / 2, new Vector3(i, j, k)));
                }
            }
        }

        return res;
    }

    /// <summary>
    /// Multiplies component by component: (1,2,3) times (2,0,-1) is (2,0,-3).
    /// </summary>
    public static Vector3 Times(this Vector3 v, Vector3 o)
    {
        return new Vector3(v.x * o.x, v.y * o.y, v.z * o.z);
    }

    public static RectTransform GetRectTransform(this MonoBehaviour mo)
    {
        return mo.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Assigns size before center because the Rect.center setter places the rect using its current
    /// width and height; the result spans the bounds' min to max in x and y.
    /// </summary>
    public static Rect Rect(this Bounds b)
    {
        return new Rect(){size = b.size, center = b.center};
    }

    /// <summary>
    /// Continues from B along the A-to-B direction for length; A (0,0), B (3,4) and length 5 give
    /// (6,8). When A equals B the distance is 0 and both coordinates become NaN.
    /// </summary>
    public static Vector2 ExtendPoint1Point2By(Vector2 A, Vector2 B, float length)
    {
        var point = Vector2.zero;
        float distance = Vector2.Distance(A, B);
        point.x = B.x + (B.x - A.x) / distance * length;
        point.y = B.y + (B.y - A.y) / distance * length;
        return point;
    }

    /// <summary>
    /// Makes a whole-texture sprite pivoted at its centre with 100 pixels per world unit;
    /// CreateSprite differs only in using 128.
    /// </summary>
    public static Sprite MCreateSprite(Texture2D tex)
    {
        Texture2D spriteTexture = tex;
        return Sprite.Create(spriteTexture, new Rect(0, 0, spriteTexture.width, spriteTexture.height), new Vector2(0.5f, 0.5f), 100f);
    }

    /// <summary>
    /// filePath is a Resources path to a TextAsset holding encoded image bytes. The 2×2 size is a
    /// placeholder that LoadImage replaces with the image's own size. A missing asset leaves
    /// textAsset null, so reading bytes throws. The path becomes the texture name.
    /// </summary>
    public static Texture2D LoadPNG(string filePath)
    {
        Texture2D tex = null;

        TextAsset textAsset = (Resources.Load(filePath, typeof(TextAsset))) as TextAsset;
        byte[] fileData = textAsset.bytes;
        tex = new Texture2D(2, 2, TextureFormat.RGB565, false);
        tex.LoadImage(fileData, false);
        tex.name = filePath;
        return (tex);
    }

    /// <summary>
    /// Performs the same Resources-based load as LoadPNG.
    /// </summary>
    public static Texture2D LoadImageFromStreamingAssets(string filePath)
    {
        Texture2D tex = null;

        TextAsset textAsset = (Resources.Load(filePath, typeof(TextAsset))) as TextAsset;
        byte[] fileData = textAsset.bytes;
        tex = new Texture2D(2, 2, TextureFormat.RGB565, false);
        tex.LoadImage(fileData, false);

        tex.name = filePath;

        return tex;
    }

    public static Sprite CreateSprite(Texture2D tex)
    {
        Texture2D spriteTexture = tex;
        return Sprite.Create(spriteTexture, new Rect(0, 0, spriteTexture.width, spriteTexture.height), new Vector2(0.5f, 0.5f), 128f);
    }

    /// <summary>
    /// Plays the clip once on a temporary object, which is destroyed after clip.length seconds; the
    /// returned source must not be used after that.
    /// </summary>
    public static AudioSource PlayClipAtPoint(AudioClip clip, Vector3 pos, float volume = 1f)
    {
        GameObject obj = new GameObject("TempAudio");

        obj.transform.position = pos;

        var source = obj.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.Play();
        UnityEngine.Object.Destroy(obj, clip.length);
        return source;
    }

    /// <summary>
    /// Works like PlayClipAtPoint, but nothing destroys the object, so the caller owns it and must
    /// destroy it.
    /// </summary>
    public static AudioSource PlayClipAtPointDontDestory(AudioClip clip, Vector3 pos, float volume = 1f)
    {
        GameObject obj = new GameObject("TempAudio");

        obj.transform.position = pos;

        var source = obj.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.Play();
        return source;
    }

    /// <summary>
    /// Acts only when width divided by height exceeds 0.56. At 1536×2048 the ratio is 0.75, so r is
    /// about 0.747 and an anchored y of 400 becomes about 299 while x is unchanged. A 1080×2160
    /// screen (0.5) is left alone. Each call scales again, so repeated calls compound.
    /// </summary>
    public static void PlaceByScreenRatio(RectTransform t)
    {
        float ratio = (float) Screen.width / Screen.height;
        float maxRatio = 0.56f;

        if (ratio > maxRatio)
        {
            float r = maxRatio / ratio;

            Vector2 localP = t.anchoredPosition;
            localP.y *= r;

            t.anchoredPosition = localP;
        }
    }

    /// <summary>
    /// Applies PlaceByScreenRatio's factor to all three local scale axes; repeated calls compound.
    /// </summary>
    public static void ScaleByScreenRatio(Transform t)
    {
        float ratio = (float) Screen.width / Screen.height;
        float maxRatio = 0.56f;

        if (ratio > maxRatio)
        {
            float r = maxRatio / ratio;

            t.localScale = new Vector3(r * t.localScale.x, r * t.localScale.y, r * t.localScale.z);
        }
    }

    /// <summary>
    /// Returns the scaled local scale without applying it. Below the threshold it returns
    /// Vector3.one, not the current scale.
    /// </summary>
    public static Vector3 GetScaleByScreenRatio(Transform t)
    {
        Vector3 localScale = Vector3.one;
        float ratio = (float) Screen.width / Screen.height;
        float maxRatio = 0.56f;

        if (ratio > maxRatio)
        {
            float r = maxRatio / ratio;

            return new Vector3(r * t.localScale.x, r * t.localScale.y, r * t.localScale.z);
        }

        return localScale;
    }

    /// <summary>
    /// The comparison is strict, so a difference exactly equal to dis returns false.
    /// </summary>
    public static bool FloatsNearValue(float current, float target, float dis)
    {
        if (Mathf.Abs(current - target) < dis)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Fisher–Yates shuffle on a copy, so the input list is not changed. Random.Range with int
    /// arguments excludes the max, so index i swaps with a position from i to Count-1, possibly
    /// itself.
    /// </summary>
    public static List<T> Shuffle<T>(List<T> list)
    {
        var newList = new List<T>(list);
        for (int i = 0; i < newList.Count; i++)
        {
            T temp = newList[i];
            var randomIndex = Random.Range(i, newList.Count);
            newList[i] = newList[randomIndex];
            newList[randomIndex] = temp;
        }

        return newList;
    }

    public static float GetTransformPositionXAndAddValue(Transform t, float v)
    {
        return t.position.x + v;
    }

    public static float GetTransformPositionYAndAddValue(Transform t, float v)
    {
        return t.position.y + v;
    }

    public static float GetTransformPositionZAndAddValue(Transform t, float v)
    {
        return t.position.z + v;
    }

    /// <summary>
    /// Non-extension forms of SetPositionX, SetPositionY and SetPositionZ with the same behaviour.
    /// </summary>
    public static void SetTransformPositionX(Transform t, float v)
    {
        Vector3 p = t.position;
        p.x = v;
        t.position = p;
    }

    public static void SetTransformPositionY(Transform t, float v)
    {
        Vector3 p = t.position;
        p.y = v;
        t.position = p;
    }

    public static void SetTransformPositionZ(Transform t, float v)
    {
        Vector3 p = t.position;
        p.z = v;
        t.position = p;
    }


    public static void SetGraphicAlpha(Graphic g, float a)
    {
        Color c = g.color;
        c.a = a;
        g.color = c;
    }

    /// <summary>
    /// Uses Camera.main when cam is null. The center is the viewport middle at depth 0.5; the size
    /// is the span between the bottom-left and top-right corners at depth 0, which matches the
    /// visible area for an orthographic camera.
    /// </summary>
    public static Bounds ViewPortInCamWorldBounds(Camera cam = null)
    {
        Camera thisCam = cam;
        if (cam == null)
        {
            thisCam = Camera.main;
        }

        Vector3 pos = thisCam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.5f));
        Vector3 size = thisCam.ViewportToWorldPoint(new Vector3(1f, 1f, 0)) - thisCam.ViewportToWorldPoint(new Vector3(0, 0, 0));
        return new Bounds(pos, size);
    }

    /// <summary>
    /// A viewport depth of zPos minus the camera z puts both corners on the world plane z = zPos
    /// for a camera facing +z. Viewport (1,0) is the bottom-right corner and (0,1) the top-left, so
    /// the rect starts at the left and bottom edges and its width and height come out positive.
    /// </summary>
    public static Rect ViewPortInCamWorldRect(Camera cam = null, float zPos = 0f)
    {
        Camera thisCam = cam;
        if (cam == null)
        {
            thisCam = Camera.main;
        }

        Vector3 rightBottom = thisCam.ViewportToWorldPoint(new Vector3(1f, 0f, zPos - thisCam.transform.position.z));
        Vector3 leftTop = thisCam.ViewportToWorldPoint(new Vector3(0f, 1f, zPos - thisCam.transform.position.z));
        return new Rect(leftTop.x, rightBottom.y, rightBottom.x - leftTop.x, leftTop.y - rightBottom.y);
    }

    /// <summary>
    /// Returns the same world point as ViewPortToWorldPosInCam, 0.5 units in front of the camera.
    /// </summary>
    public static Vector3 ViewPortToCanvasPos(float x, float y, Camera cam = null)
    {
        return ViewPortToWorldPosInCam(new Vector2(x, y), cam);
    }

    public static Vector3 ViewPortToWorldPosInCam(float x, float y, Camera cam = null)
    {
        return ViewPortToWorldPosInCam(new Vector2(x, y), cam);
    }

    /// <summary>
    /// Uses Camera.main when cam is null, with a fixed depth of 0.5 from the camera.
    /// </summary>
    public static Vector3 ViewPortToWorldPosInCam(Vector2 pos, Camera cam = null)
    {
        Camera thisCam = cam;
        if (cam == null)
        {
            thisCam = Camera.main;
        }

        return thisCam.ViewportToWorldPoint(new Vector3(pos.x, pos.y, 0.5f));
    }

    public static void Set2DWorldPositionByCollider2D(Collider2D box, Vector2 pos)
    {
        Set2DWorldPositionByCollider2DWithAnchor(box, pos, new Vector2(0.5f, 0.5f));
    }


    /// <summary>
    /// Moves the transform so the point of the collider bounds at anchor lands on pos: (0,0) is
    /// bottom-left, (0.5,0.5) the centre and (1,1) top-right. With extents (1,1), zero offset,
    /// anchor (0,0) and pos (5,5), the transform goes to (6,6) and the bounds run from 5 to 7.
    /// Offset is subtracted as a world shift, which matches only an unscaled, unrotated transform.
    /// z is kept.
    /// </summary>
    public static void Set2DWorldPositionByCollider2DWithAnchor(Collider2D box, Vector2 pos, Vector2 anchor)
    {
        var trans = box.transform;
        var offset = box.offset;
        var bound = box.bounds;

        trans.position = new Vector3(
            (pos.x - offset.x + bound.extents.x - (bound.extents.x * 2 * anchor.x)),
            (pos.y - offset.y + bound.extents.y - (bound.extents.y * 2 * anchor.y)),
            trans.position.z
        );
    }


    /// <summary>
    /// Seconds since the Unix epoch in UTC, truncated to int.
    /// </summary>
    public static int MyTime()
    {
        DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        var serverTime = (int) (DateTime.UtcNow - start).TotalSeconds;
        return serverTime;
    }

    /// <summary>
    /// Unix time at the start of the current UTC day: at 01:00:30 UTC, todaySecond is 3630 and is
    /// subtracted from now.
    /// </summary>
    public static int MyTimeWithoutTodaySeconds()
    {
        DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        var todaySecond = DateTime.UtcNow.Hour * 60 * 60 + DateTime.UtcNow.Minute * 60 + DateTime.UtcNow.Second;
        var serverTime = (int) (DateTime.UtcNow - start).TotalSeconds - todaySecond;
        return serverTime;
    }

    /// <summary>
    /// Formats seconds as at least two-digit minutes and seconds: 125 gives "02m05s". Minutes are
    /// not folded into hours, so 6000 gives "100m00s".
    /// </summary>
    public static string ConvertTimeToStrMS(int t)
    {
        var ms = t / 60;
        var s = t % 60;
        var msS = "" + ms;
        if (msS.Length == 1)
        {
            msS = "0" + msS;
        }

        var sS = "" + s;
        if (sS.Length == 1)
        {
            sS = "0" + sS;
        }
        return msS + "m" + sS + "s";
    }

    /// <summary>
    /// includeInactive applies only to the child search; tf's own component is added whether it is
    /// active or not.
    /// </summary>
    public static List<T> GetComponentInSelfAndChildren<T>(Transform tf, bool includeInactive)
    {
        var list = new List<T>();
        if (tf.GetComponent<T>() as Component != null)
        {
            list.Add(tf.GetComponent<T>());
        }

        foreach (Transform child in tf)
        {
            list.AddRange(child.GetComponentsInChildren<T>(includeInactive));
        }

        return list;
    }

    /// <summary>
    /// Steps angle p1 toward p2 by at most p3 degrees the shorter way round. p1 is shifted by 360
    /// when the raw gap is more than 180. With p1 350, p2 10 and p3 5, the gap is -340, so p1
    /// becomes -10; the gap of 20 exceeds 5 and -10 &lt; 10, giving -5, which can fall outside 0 to
    /// 360. Within p3 of the target it returns p2 exactly.
    /// </summary>
    public static float tweenToRotation(float p1, float p2, float p3)
    {
        float offset = p1;
        float tarRotation = p2;
        float sp = p3;
        if (tarRotation - offset > 180)
        {
            offset += 360;
        } else if (tarRotation - offset < -180)
        {
            offset -= 360;
        }

        if (Mathf.Abs(offset - tarRotation) <= sp)
        {
            return tarRotation;
        }

        if (offset < tarRotation)
        {
            return offset + sp;
        }

        return offset - sp;
    }

    /// <summary>
    /// The mask already holds the layer when OR-ing in its bit changes nothing; layer 8 is in mask
    /// 256.
    /// </summary>
    public static bool IsLayerInLayerMask(int layer, LayerMask layermask)
    {
        // See if the layer is inside the layer mask
        if (layermask == (layermask | (1 << layer)))
        {
            return true;
        }

        // Otherwise, return false
        return false;
    }

    /// <summary>
    /// The threshold is the bounds bottom minus per times the full height. With min.y 0, height 4
    /// and per 0.5 the threshold is -2, so y -1 counts as above.
    /// </summary>
    public static bool PositionIsAboveBoundsPercentage(Vector3 v, Bounds b, float per)
    {
        if (v.y > b.min.y - b.extents.y * 2 * per)
        {
            return true;
        }

        return false;
    }

    public static Vector2 ToVector2(this Vector3 self)
    {
        return new Vector2(self.x, self.y);
    }

    /// <summary>
    /// Clears, then replays, this system and every child system, so all of them restart from empty.
    /// </summary>
    public static void ReplayAll(this ParticleSystem self)
    {
        var particles = new List<ParticleSystem>();
        particles.Add(self);
        particles.AddRange(self.GetComponentsInChildren<ParticleSystem>());

        foreach (var particle in particles)
        {
            particle.Clear();
            particle.Play();
        }
    }

    /// <summary>
    /// Returns the root canvas's RectTransform sizeDelta, or zero when ui has no parent Canvas.
    /// </summary>
    public static Vector2 GetUIRootCanvasSize(Transform ui)
    {
        if (ui.GetComponentInParent<Canvas>() == null)
        {
            return Vector2.zero;
        }
        return ui.GetComponentInParent<Canvas>().rootCanvas.GetComponent<RectTransform>().sizeDelta;
    }

    /// <summary>
    /// pos is taken in the nearest parent Canvas's local space and returned in ui.parent's local
    /// space, ready for localPosition. Without a Canvas it returns zero; ui.parent must exist.
    /// </summary>
    public static Vector3 ConvertRootCanvasPositionToLocal(Transform ui, Vector2 pos)
    {
        var parentCanvas = ui.GetComponentInParent<Canvas>();
        if (parentCanvas == null)
        {
            return Vector2.zero;
        }
        var tarPos = parentCanvas.transform.TransformPoint(pos);
        tarPos = ui.parent.InverseTransformPoint(tarPos);
        return tarPos;
    }
}
