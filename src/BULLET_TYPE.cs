/*
 * Bullet kinds, each given a fixed integer value starting at zero.
 */
using UnityEngine;

public enum BULLET_TYPE { BT_TYPICAL = 0, BT_FIREBALL = 1, BT_3BALL = 2, BT_INITIAL = 3 };
