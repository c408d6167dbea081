/*
 * Holds references to a PHPHandler and a UserManager, assigned from outside.
 */
using UnityEngine;

public class Director : MonoBehaviour {
	
	public PHPHandler PHP;
	
	public UserManager kUserManager;
}
