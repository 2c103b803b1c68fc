/*
 * Declares an empty Bosses class with no fields or methods.
 */
using UnityEngine;

public class Bosses {

}
