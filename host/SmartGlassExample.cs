/*
 * Checks the companion-device path end to end and returns an exit code. It initializes the
 * manager, takes the first device the search reports, and sends a UTF-8 greeting through the
 * auxiliary stream via unmanaged memory. It then clears that memory and reads the same byte count
 * back. Next it sets each sensor through the native setters and reads it through the device's HTML
 * surface. Each group of callbacks is attached before the native call that raises it, so their
 * output prints in the same run.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using SmartGlass;

namespace Host
{
    /// <summary>
    /// The SmartGlass mode of the host (`smartglass`): finds the companion device through the
    /// game's wrappers, sends bytes over its auxiliary stream and reads them back, sets and reads
    /// each sensor, submits a message to the HTML surface and gets the touch of the companion's
    /// user, then gets the text they type. The stand-in library (stubs/SmartGlass) plays the device.
    /// </summary>
    public static class SmartGlassExample
    {
        // The stand-in's controls: they play what the device's sensors measure.
        [DllImport("SmartGlass")] static extern void SmartGlassStub_SetAccelerometerReading(double x, double y, double z);
        [DllImport("SmartGlass")] static extern void SmartGlassStub_SetGyrometerReading(double x, double y, double z);
        [DllImport("SmartGlass")] static extern void SmartGlassStub_SetInclinometerReading(float pitch, float roll, float yaw);
        [DllImport("SmartGlass")] static extern void SmartGlassStub_SetCompassReading(double headingMagneticNorth);
        [DllImport("SmartGlass")] static extern void SmartGlassStub_SetLightSensorReading(float illuminanceInLux);
        [DllImport("SmartGlass")] static extern void SmartGlassStub_SetOrientationSensorReading();
        // And what the companion's user does on its surfaces (a touch's phase: 0 pressed, 1 moved, 2 released).
        [DllImport("SmartGlass")] static extern void SmartGlassStub_TouchHtmlSurface(int phase, uint pointerId, float x, float y);
        [DllImport("SmartGlass")] static extern void SmartGlassStub_SetTypedText([MarshalAs(UnmanagedType.LPWStr)] string text);
        [DllImport("SmartGlass")] static extern void SmartGlassStub_FinishTextEntry(uint result);

        public static int Run(string[] args)
        {
            SmartGlassManager.Create();
            Console.WriteLine("smartglass: plug-in initialized: " + SmartGlassManager.AmFullyInitialized());

            SmartGlassDevice device = null;
            // The callback assigns the device, and the null check right after it sees that device
            // only if the callback has run by the time FindAllAsync returns. Otherwise the method
            // prints "no device" and returns 1.
            SmartGlassDevice.FindAllAsync((result, devices) =>
            {
                Console.WriteLine("smartglass: found " + devices.Size + " device(s), result " + result);
                device = devices.Size > 0 ? devices.GetAt(0) : null;
            });
            if (device == null)
            {
                Console.WriteLine("smartglass: no device");
                return 1;
            }
            Console.WriteLine("smartglass: device \"" + device.DisplayName + "\" (" + device.Id + ")");

            // These handlers are attached before Open, Write and Read so that connect, send,
            // receive and error events from those calls get printed.
            SmartGlassAuxiliaryStreamCallbacks.OnOnConnectCallback += payload => Console.WriteLine("smartglass: stream connected");
            SmartGlassAuxiliaryStreamCallbacks.OnOnSendCallback += stats => Console.WriteLine("smartglass: sent " + stats.SentBytes + " bytes, " + stats.QueuedBytes + " queued");
            SmartGlassAuxiliaryStreamCallbacks.OnOnReceiveCallback += stats => Console.WriteLine("smartglass: received " + stats.ReceivedBytes + " bytes, " + stats.AvailableBytes + " available");
            SmartGlassAuxiliaryStreamCallbacks.OnOnErrorCallback += error => Console.WriteLine("smartglass: stream error " + error.errorCode);

            SmartGlassAuxiliaryStream stream = device.AuxiliaryStream;
            stream.Open();
            byte[] sent = Encoding.UTF8.GetBytes("hello, companion");
            // The greeting is ASCII, so UTF-8 gives one byte per character: 16 characters become
            // 16 bytes. The buffer, the read count and back all use that same length.
            IntPtr buffer = Marshal.AllocHGlobal(sent.Length);
            byte[] back = new byte[sent.Length];
            bool wrote, read;
            try
            {
                Marshal.Copy(sent, 0, buffer, sent.Length);
                wrote = stream.Write(buffer, sent.Length);
                // Zeroing the buffer before reading means the echo holds only what Read put there.
                // Without this step the bytes just written would still be in place, and the
                // comparison could pass even if Read delivered nothing.
                Marshal.Copy(new byte[sent.Length], 0, buffer, sent.Length);
                read = stream.Read(buffer, sent.Length);
                // The bytes are copied out before the finally block frees the buffer, because the
                // managed array is all that remains afterwards.
                Marshal.Copy(buffer, back, 0, back.Length);
            }
            finally
            {
                // The unmanaged memory is released whether or not Write or Read throws.
                Marshal.FreeHGlobal(buffer);
            }
            stream.Close();
            string echo = Encoding.UTF8.GetString(back);
            Console.WriteLine("smartglass: wrote " + wrote + ", read " + read + ": \"" + echo + "\"");

            // Each reading is set before the matching GetCurrentReading call, so the printed
            // values should be the ones given here, for example a compass heading of 271.5.
            SmartGlassStub_SetAccelerometerReading(0.1, -0.2, 0.98);
            SmartGlassStub_SetGyrometerReading(1.5, 0, -2.25);
            SmartGlassStub_SetInclinometerReading(10, -5, 90);
            SmartGlassStub_SetCompassReading(271.5);
            SmartGlassStub_SetLightSensorReading(320);
            SmartGlassStub_SetOrientationSensorReading();
            SmartGlassSensors sensors = device.HtmlSurface.Sensors;
            AccelerometerReading acceleration = sensors.Accelerometer.GetCurrentReading();
            Console.WriteLine("smartglass: accelerometer " + acceleration.AccelerationX + ", " + acceleration.AccelerationY + ", " + acceleration.AccelerationZ + " at " + acceleration.Timestamp.ToString("o"));
            GyrometerReading rotation = sensors.Gyrometer.GetCurrentReading();
            Console.WriteLine("smartglass: gyrometer " + rotation.AngularVelocityX + ", " + rotation.AngularVelocityY + ", " + rotation.AngularVelocityZ);
            InclinometerReading inclination = sensors.Inclinometer.GetCurrentReading();
            Console.WriteLine("smartglass: inclinometer pitch " + inclination.PitchDegrees + ", roll " + inclination.RollDegrees + ", yaw " + inclination.YawDegrees);
            Console.WriteLine("smartglass: compass " + sensors.Compass.GetCurrentReading().HeadingMagneticNorth);
            // The light level comes from LightSensor.GetDefault, not from the device's sensor set
            // used for the other readings.
            Console.WriteLine("smartglass: light sensor " + LightSensor.GetDefault().GetCurrentReading().IlluminanceInLux + " lux");
            Console.WriteLine("smartglass: orientation reading at " + sensors.OrientationSensor.GetCurrentReading().Timestamp.ToString("o"));

            // Both handlers are attached before the submit and the simulated press. The press with
            // pointer 1 at 120, 340 should then print from the pressed handler.
            SmartGlassHtmlSurfaceCallbacks.OnSmartGlassMessageReceivedCallback += received => Console.WriteLine("smartglass: message received: \"" + received.Message + "\"");
            SmartGlassHtmlSurfaceCallbacks.OnPointerPressedCallback += point => Console.WriteLine("smartglass: pointer " + point.PointerId + " pressed at " + point.posX + ", " + point.posY);
            SmartGlassHtmlSurface.SubmitMessageAsync(device.HtmlSurface, "hello, page", result => Console.WriteLine("smartglass: message submitted, result " + result));
            SmartGlassStub_TouchHtmlSurface(0, 1, 120, 340);

            SmartGlassTextEntrySurface entry = device.TextEntrySurface;
            // The handlers print entry.Text and entry.Result from the surface itself, not from the
            // event arguments. This works because entry is captured before the text is set.
            SmartGlassTextEntrySurfaceCallbacks.OnSmartGlassTextEntryTextChangedCallback += changed => Console.WriteLine("smartglass: text typed: \"" + entry.Text + "\"");
            SmartGlassTextEntrySurfaceCallbacks.OnSmartGlassTextEntryTextEntryFinishedCallback += finished => Console.WriteLine("smartglass: text entry finished, result " + entry.Result);
            SmartGlassStub_SetTypedText("Player One");
            SmartGlassStub_FinishTextEntry(1);
            // Only the stream round trip decides the exit code: both calls must succeed and the
            // echo must match exactly. The sensor, message and text steps only print.
            return wrote && read && echo == "hello, companion" ? 0 : 1;
        }
    }
}
