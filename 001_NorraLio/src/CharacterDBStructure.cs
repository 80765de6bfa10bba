/*
 * Serializable data for one role: its name, description, image, weapon objects and the list of
 * character entries that CharDBManager reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CharacterDBStructure
{
	[Serializable]
	public class CharacterSubCategory
    {
        public string name = "Roles";
        public string roleName;
        public string roleInfo;
        public GameObject charImage;
		public List<GameObject> weaponList;
        public List<CharStructure> characterList;
    }
}
