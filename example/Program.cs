// The start: launches the app on the device stand-in and hands the device its standard input,
// one device command a line (see README.md).
Android.Device.Launch (typeof (Evmetor.Android.BaseTMSActivity).Assembly);
Android.Device.Interact (System.Console.In, System.Console.Out);
