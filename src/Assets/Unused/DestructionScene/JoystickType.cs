/*
 * Enumerates six joystick kinds, the last being none.
 */
using UnityEngine;

public enum JoystickType { ps3, ps2, xbox, ouya, usb, none };
