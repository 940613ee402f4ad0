/*
 * Applies the head and body materials indexed by UserPrefs.playerID to the first two material
 * slots of this SkinnedMeshRenderer, in Awake and on every later setTexture call.
 */
using UnityEngine;

public class PlayerTextureHandler : MonoBehaviour
{
    public Material[] head_material;
    public Material[] body_material;
    private SkinnedMeshRenderer mesh_renderer;

    void Awake()
    {
        mesh_renderer = GetComponent<SkinnedMeshRenderer>();
        setTexture();
    }

    public void setTexture()
    {
        // The array is edited and then assigned back whole, since changing entries of the array
        // that materials returns does not change the renderer.
        Material[] temp_material = mesh_renderer.materials;

        temp_material[0] = head_material[UserPrefs.playerID];
        temp_material[1] = body_material[UserPrefs.playerID];
        
        mesh_renderer.materials = temp_material;
    }
}
