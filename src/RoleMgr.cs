/*
 * Holds the one spawned role. SelectRole destroys the previous role object and instantiates the
 * prefab for an ID from Resources. RandomOne stores a random character ID that differs from the
 * current one when more than one is owned.
 */
using UnityEngine;

public class RoleMgr : MonoBehaviour {

    private Role role;
    
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void RandomOne()
    {
        int currentSelected = UserData.GetCurrentSelectedCharID();
        int current = UserData.GetRandomCharID();
        while (current == currentSelected && UserData.GetOwnCharNum() > 1)
        {
            current = UserData.GetRandomCharID();
        }
        UserData.SetCurrentSelectedCharID(current);
        SelectRole(current);
    }

	public void SelectRole(int id)
    {
        if (role != null)
        {
            GameObject.DestroyObject(role.gameObject);
        }
        // IDs are zero-based: ID 0 loads Role/Role1.
        GameObject roleGo = GameObject.Instantiate(Resources.Load("Role/Role" + (id+1)) as GameObject);
        Role newRole = roleGo.GetComponent<Role>();
	    this.role = newRole;
	}

    public Role GetRole()
    {
        return role;
    }
}
