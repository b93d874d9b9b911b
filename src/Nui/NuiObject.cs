// Info.cs casts controls to NuiObject before parenting them: that is the control base class.
global using NuiObject = NuiBaseControl;
