/*
 * Slides a friends panel in under the UI camera. Once the loader is initialized and has a friends
 * list, it downloads the Facebook picture of each friend whose score equals the current level and
 * lays the photos out in a row under fparent. Update lets the player drag that row when it holds
 * more than four photos, clamping it between the left and right panel markers. LateUpdate fits the
 * CameraPan viewport to the span between those markers. panpos and curfriend are shared between
 * the drag logic and the loading coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class friends_panel : MonoBehaviour
{
    private Camera CameraUI;
    private loader GlobalObject;

    private bool loaded;
    private Vector3 savepos;
    /// <summary>
    /// Target local x of fparent, built up from drag deltas and clamped in Update.
    /// </summary>
    private float panpos;
    /// <summary>
    /// Number of photos placed so far, which is also the next photo's slot index.
    /// </summary>
    private int curfriend;

    private Transform panelpos;
    private Transform pan_left;
    private Transform pan_right;
    private GameObject fparent;
    private GameObject closebut;

    public virtual void Start()
    {
        Debug.Log("friends...................................");

        CameraUI = GameObject.Find("CameraUI").camera;
        GlobalObject = GameObject.Find("loader").GetComponent<loader>();
        closebut = GameObject.Find(gameObject.name + "/but_close");
        fparent = GameObject.Find("fparent");
        // Parenting to the UI camera makes the panel follow it, and local z of 1 keeps it in front
        // of that camera.
        gameObject.transform.parent = CameraUI.transform;
        Vector3 localPos = gameObject.transform.localPosition;
        localPos.z = 1;
        gameObject.transform.localPosition = localPos;

        pan_left = GameObject.Find(gameObject.name + "/panel_left").transform;
        pan_right = GameObject.Find(gameObject.name + "/panel_right").transform;
        panelpos = gameObject.transform;

        TextMesh tex = GameObject.Find("level_name").GetComponent<TextMesh>();
        tex.text = GlobalObject.Localization("MAIN_LEVELFRIENDS") + " " + GlobalObject.curlevelfriends.ToString();

        // The panel starts at world x 14 and tweens to local x 0 after a 0.5 s delay, taking 0.5
        // s.
        Vector3 pos = gameObject.transform.position;
        pos.x = 14;
        gameObject.transform.position = pos;

        Hashtable moveArgs = new Hashtable();
        moveArgs.Add("x", 0);
        moveArgs.Add("time", 0.5f);
        moveArgs.Add("delay", 0.5f);
        moveArgs.Add("islocal", true);
        moveArgs.Add("easetype", "easeOutBack");
        iTween.MoveTo(gameObject, moveArgs);
    }

    public virtual void Update()
    {
        // Dragging and the close button are only active while the panel's world x reads exactly 0.
        if (panelpos.position.x == 0)
        {
            if (Input.GetMouseButtonDown(0)) savepos = Input.mousePosition;
            if (Input.GetMouseButton(0))
            {
                // Drag distance in world units is scaled by 1.3, so dragging right by 1 unit
                // raises panpos by 1.3.
                panpos -= (CameraUI.ScreenToWorldPoint(savepos).x - CameraUI.ScreenToWorldPoint(Input.mousePosition).x) * 1.3f;
                savepos = Input.mousePosition;
            }
            // Five or more photos scroll, and fewer are centred.
            if (curfriend > 4)
            {
                fparent.transform.localPosition = Vector3.Lerp(fparent.transform.localPosition, new Vector3(panpos, 0, fparent.transform.localPosition.z), Time.deltaTime * 5);

                // panpos is clamped to at most left + 1.2 and at least right + 1.2 −
                // curfriend·2.2. For example, with left −5, right 5 and six photos, it stays
                // between −7.0 and −3.8.
                if (!(panpos <= pan_left.position.x + 1.2f)) panpos = pan_left.position.x + 1.2f;
                if (!(panpos + curfriend * 2.2f >= pan_right.position.x + 1.2f)) panpos = pan_right.position.x + 1.2f - curfriend * 2.2f;
            }
            else
            {
                Vector3 parentPos = fparent.transform.localPosition;
                // Centres the row: with 3 photos at 0, 2.2 and 4.4, the parent moves to −2.2.
                parentPos.x = -((curfriend - 1) * 2.2f) / 2;
                fparent.transform.localPosition = parentPos;
            }

            // Each time the panel arrives, the button is re-shown and pops from 0.1 scale up to 1.
            if (!closebut.activeSelf)
            {
                closebut.SetActive(true);
                Vector3 scale = closebut.transform.localScale;
                scale.x = 1;
                closebut.transform.localScale = scale;
                scale = closebut.transform.localScale;
                scale.y = 1;
                closebut.transform.localScale = scale;

                Hashtable scaleArgs = new Hashtable();
                scaleArgs.Add("x", 0.1f);
                scaleArgs.Add("y", 0.1f);
                scaleArgs.Add("time", 0.5f);
                scaleArgs.Add("islocal", true);
                scaleArgs.Add("easetype", "easeOutBack");
                iTween.ScaleFrom(closebut, scaleArgs);
            }
        }
        else closebut.SetActive(false);

        // The loaded flag makes the coroutine start only once.
        if (GlobalObject.isInit && !loaded && (GlobalObject.friends != null))
        {
            loaded = true;
            StartCoroutine(ShowFriends());
        }
    }

    public virtual void LateUpdate()
    {
        // Left edge comes from the left marker's screen pixel x, and width is the viewport
        // distance between the markers.
        GameObject.Find(gameObject.name + "/CameraPan").camera.rect = convertCameraRect(CameraUI.WorldToScreenPoint(pan_left.position).x, 0, CameraUI.WorldToViewportPoint(pan_right.position).x - CameraUI.WorldToViewportPoint(pan_left.position).x, 0);
    }

    public virtual IEnumerator ShowFriends()
    {
        curfriend = 0;
        int i = 0;
        // Friends load one at a time; int.Parse throws if a score is not numeric.
        while (i < GlobalObject.friends.Count)
        {
            // Cleared first so the wait loop below only ends on this friend's picture.
            Util.friendTexture = null;

            Dictionary<string, string> friend = Util.GetFriend(GlobalObject.friends, i);

            if (int.Parse(friend["score"]) == GlobalObject.curlevelfriends)
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                FB.API(Util.GetPictureURL(friend["id"], 128, 128, string.Empty), Facebook.HttpMethod.GET, Util.FriendPictureCallback, parameters);

                // wait for picture download
                while (!Util.friendTexture)
                    yield return new WaitForSeconds(0.01f);

                GameObject fr = Instantiate(Resources.Load("friend_foto"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                fr.transform.parent = GameObject.Find("fparent").transform;
                Vector3 frPos = fr.transform.localPosition;
                frPos.x = curfriend * 2.2f;
                fr.transform.localPosition = frPos;
                frPos = fr.transform.localPosition;
                frPos.z = -0.1f;
                fr.transform.localPosition = frPos;
                // Named by list index, which lets the name_txt child be found by path.
                fr.name = "friend_" + i.ToString();

                TextMesh tm = GameObject.Find(fr.name + "/name_txt").GetComponent<TextMesh>();
                tm.text = friend["first_name"];

                fr.renderer.material.mainTexture = Util.friendTexture;

                curfriend++;
            }

            i++;
        }

        // The last texture is cleared and unused assets are unloaded once all friends are done.
        Util.friendTexture = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Converts pixel x and y to viewport fractions; the height is always 1, whatever h is.
    /// </summary>
    public virtual Rect convertCameraRect(float lx, float ly, float w, float h)
    {
        lx /= Screen.width;
        ly /= Screen.height;

        return new Rect(lx, ly, w, 1);
    }
}
