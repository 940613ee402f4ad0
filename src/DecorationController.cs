/*
 * Handles a collectible decoration prop that, once the player touches it, moves to its place in
 * the home and is recorded as unlocked in the saved preferences. On Start, a prop already marked
 * unlocked under its GameObject name goes straight to its home transform and takes the same
 * finished state. Both paths hide the "Sparkle" child, disable this component and hide the
 * matching silhouette through setProps. The prop named MermaidBed also turns on its BedController:
 * at once when loaded as unlocked, and three seconds after it is collected.
 */
using UnityEngine;

public class DecorationController : MonoBehaviour
{
    public Transform positionInHome;

    void Start()
    {
        // The lookup key is the GameObject name, so the prop must be named exactly as its key in
        // the unlock collection.
        if ((bool)UserPrefs.decorationPropsUnlockArray[this.name])
        {
            transform.position = positionInHome.position;
            transform.rotation = positionInHome.rotation;
            // A disabled component is the marker for a placed prop. OnTriggerEnter checks this
            // flag before doing anything.
            GetComponent<DecorationController>().enabled = false;
            transform.FindChild("Sparkle").gameObject.SetActive(false);
            if(this.name.Equals("MermaidBed"))
            {
                GetComponent<BedController>().enabled = true;
            }
         
            setProps();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Unity still sends trigger messages to disabled scripts, so this enabled check is what
        // stops a placed prop from being collected again.
        if (other.gameObject.tag.Equals("Player") && GetComponent<DecorationController>().enabled)
        {
            Instantiate(Resources.Load("uGUIMenus/DecorateHomePopup"));

            SoundManager.Instance.playCollectibleSound(4);
            transform.position = positionInHome.position;
            transform.rotation = positionInHome.rotation;
            // The unlock is recorded before UserPrefs.Save, so the saved data includes this prop.
            UserPrefs.decorationPropsUnlockArray[this.name] = true;

            if (this.name.Equals("MermaidBed"))
            {
                // Invoke looks the method up by its string name, so renaming setSleepFunctionalty
                // would silently stop the bed from becoming usable.
                Invoke("setSleepFunctionalty", 3f);
            }
            
            UserPrefs.Save();
            
            GetComponent<DecorationController>().enabled = false;
            transform.FindChild("Sparkle").gameObject.SetActive(false);
            setProps();
           
        }
        

    }

    /// <summary>
    /// Matches the exact, case-sensitive object name. For a name not listed here, nothing is
    /// hidden. GameObject.Find only returns active objects, so the silhouette must be active when
    /// this runs.
    /// </summary>
    void setProps()
    {
         
            if (this.name.Equals("Mirror"))
            {
                GameObject.Find("MirrorSilhoutte").SetActive(false);
            }
            else if (this.name.Equals("piano"))
            {
                GameObject.Find("PianoSilhoutte").SetActive(false);
            }
            else if (this.name.Equals("linen_cabinet"))
            {
                GameObject.Find("LinenCabinetSilhoutte").SetActive(false);
            }
            else if (this.name.Equals("linen_cabinet1"))
            {
                GameObject.Find("LinenCabinetSilhoutte1").SetActive(false);
            }
            else if (this.name.Equals("Settee"))
            {
                GameObject.Find("SetteeSilhoutte").SetActive(false);
            }
            else if (this.name.Equals("MermaidBed"))
            {
                GameObject.Find("MermaidBedSilhoutte").SetActive(false);
            }

        
    }

    void setSleepFunctionalty()
    {
        GetComponent<BedController>().enabled = true;
    }
}
