/*
 * Exercises the SmartGlass wrappers against one companion device. Each test gets the device
 * through FindDevice and subscribes to static callback events. It then pushes input in through the
 * exported SmartGlassStub_ functions, asserts on the values the callbacks captured, and
 * unsubscribes in a finally block. The subscriptions are static and would otherwise keep firing in
 * later tests.
 */
using System;
using System.Runtime.InteropServices;
using SmartGlass;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The SmartGlass wrappers (SmartGlass/) over the stand-in library that plays one companion
    /// device.
    /// </summary>
    public class SmartGlassTests
    {
        /// <summary>
        /// These four entry points are imported from the same SmartGlass library and inject device
        /// input: a sensor reading, a touch, typed text and the end of text entry.
        /// </summary>
        [DllImport("SmartGlass")] static extern void SmartGlassStub_SetAccelerometerReading(double x, double y, double z);
        [DllImport("SmartGlass")] static extern void SmartGlassStub_TouchHtmlSurface(int phase, uint pointerId, float x, float y);
        [DllImport("SmartGlass")] static extern void SmartGlassStub_SetTypedText([MarshalAs(UnmanagedType.LPWStr)] string text);
        [DllImport("SmartGlass")] static extern void SmartGlassStub_FinishTextEntry(uint result);

        /// <summary>
        /// The manager is created before enumerating. The assertion right after FindAllAsync only
        /// passes if the callback has already run by the time the call returns. The first device in
        /// the list is the one used.
        /// </summary>
        static SmartGlassDevice FindDevice()
        {
            SmartGlassManager.Create();
            SmartGlassDevice device = null;
            SmartGlassDevice.FindAllAsync((result, devices) => device = devices.GetAt(0));
            Assert.NotNull(device);
            return device;
        }

        /// <summary>
        /// Trace: 3 bytes are written, leaving 3 available; 2 more make 5 available and add 2 to
        /// the sent count. A read of 6 fails, a read of 5 returns 1 to 5 in order, and a read of 1
        /// then fails because the stream is drained.
        /// </summary>
        [Fact]
        public void AuxiliaryStreamGivesBackTheWrittenBytesInOrderAndCountsThem()
        {
            SmartGlassAuxiliaryStream stream = FindDevice().AuxiliaryStream;
            int connects = 0, errors = 0;
            ulong lastSent = 0;
            uint lastAvailable = 0;
            // Each handler is kept in a local so that the same delegate instance can be removed in
            // the finally block.
            SmartGlassAuxiliaryStreamCallbacks.OnOnConnectCallbackDelegate onConnect = payload => connects++;
            SmartGlassAuxiliaryStreamCallbacks.OnOnErrorCallbackDelegate onError = payload => errors++;
            SmartGlassAuxiliaryStreamCallbacks.OnOnSendCallbackDelegate onSend = stats => lastSent = stats.SentBytes;
            SmartGlassAuxiliaryStreamCallbacks.OnOnReceiveCallbackDelegate onReceive = stats => lastAvailable = stats.AvailableBytes;
            SmartGlassAuxiliaryStreamCallbacks.OnOnConnectCallback += onConnect;
            SmartGlassAuxiliaryStreamCallbacks.OnOnErrorCallback += onError;
            SmartGlassAuxiliaryStreamCallbacks.OnOnSendCallback += onSend;
            SmartGlassAuxiliaryStreamCallbacks.OnOnReceiveCallback += onReceive;
            // Five bytes of unmanaged memory hold everything written. The same buffer is reused
            // for both writes and reads and is freed in the finally block.
            IntPtr buffer = Marshal.AllocHGlobal(5);
            try
            {
                stream.Open();
                Assert.Equal(1, connects);

                Marshal.Copy(new byte[] { 1, 2, 3 }, 0, buffer, 3);
                Assert.True(stream.Write(buffer, 3));
                // The second write is checked as growth from this value, so only the added 2 bytes
                // are asserted and not the absolute sent count.
                ulong sentAfterFirst = lastSent;
                Assert.Equal(3u, lastAvailable);
                Marshal.Copy(new byte[] { 4, 5 }, 0, buffer, 2);
                Assert.True(stream.Write(buffer, 2));
                Assert.Equal(sentAfterFirst + 2, lastSent);
                Assert.Equal(5u, lastAvailable);

                Assert.False(stream.Read(buffer, 6));
                Assert.True(stream.Read(buffer, 5));
                byte[] back = new byte[5];
                Marshal.Copy(buffer, back, 0, 5);
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, back);
                Assert.False(stream.Read(buffer, 1));

                // After Close, a write returns false and raises the error callback exactly once.
                // No error is raised by Close itself.
                stream.Close();
                Assert.Equal(0, errors);
                Assert.False(stream.Write(buffer, 1));
                Assert.Equal(1, errors);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
                SmartGlassAuxiliaryStreamCallbacks.OnOnConnectCallback -= onConnect;
                SmartGlassAuxiliaryStreamCallbacks.OnOnErrorCallback -= onError;
                SmartGlassAuxiliaryStreamCallbacks.OnOnSendCallback -= onSend;
                SmartGlassAuxiliaryStreamCallbacks.OnOnReceiveCallback -= onReceive;
            }
        }

        [Fact]
        public void SurfaceAccelerometerReportsTheReadingTheDeviceMeasured()
        {
            Accelerometer accelerometer = FindDevice().HtmlSurface.Sensors.Accelerometer;
            // The one-second margin on each side gives the timestamp check tolerance for clock
            // granularity.
            DateTime before = DateTime.UtcNow.AddSeconds(-1);
            SmartGlassStub_SetAccelerometerReading(0.25, -0.5, 1.0);

            AccelerometerReading reading = accelerometer.GetCurrentReading();

            Assert.Equal(0.25, reading.AccelerationX);
            Assert.Equal(-0.5, reading.AccelerationY);
            Assert.Equal(1.0, reading.AccelerationZ);
            Assert.InRange(reading.Timestamp, before, DateTime.UtcNow.AddSeconds(1));
        }

        [Fact]
        public void TouchOnTheHtmlSurfaceRaisesThePointerEventOfItsPhase()
        {
            // Only called to set up the manager and device; the device itself is not needed here.
            FindDevice();
            SmartGlassPointingPointWrapper pressed = null, released = null;
            SmartGlassHtmlSurfaceCallbacks.OnPointerPressedCallbackDelegate onPressed = point => pressed = point;
            SmartGlassHtmlSurfaceCallbacks.OnPointerReleasedCallbackDelegate onReleased = point => released = point;
            SmartGlassHtmlSurfaceCallbacks.OnPointerPressedCallback += onPressed;
            SmartGlassHtmlSurfaceCallbacks.OnPointerReleasedCallback += onReleased;
            try
            {
                // Phase 0 for pointer 7 raises only the pressed event, so released must still be
                // null. Phase 2 then raises the released event.
                SmartGlassStub_TouchHtmlSurface(0, 7, 12.5f, 40);
                Assert.Null(released);
                SmartGlassStub_TouchHtmlSurface(2, 7, 13, 41);

                Assert.Equal(7u, pressed.PointerId);
                Assert.Equal(12.5f, pressed.posX);
                Assert.Equal(40f, pressed.posY);
                Assert.True(pressed.IsInContact);
                Assert.False(released.IsInContact);
                // Release comes after press, so its frame id must be strictly greater. The release
                // coordinates are not checked.
                Assert.True(released.FrameId > pressed.FrameId);
            }
            finally
            {
                SmartGlassHtmlSurfaceCallbacks.OnPointerPressedCallback -= onPressed;
                SmartGlassHtmlSurfaceCallbacks.OnPointerReleasedCallback -= onReleased;
            }
        }

        [Fact]
        public void TypedTextReachesTheEntryAndFinishingSetsItsResult()
        {
            SmartGlassTextEntrySurface entry = FindDevice().TextEntrySurface;
            string typed = null;
            bool finished = false;
            // Reading entry.Text instead of the event argument checks that the property is already
            // updated when the event fires.
            SmartGlassTextEntrySurfaceCallbacks.OnSmartGlassTextEntryTextChangedCallbackDelegate onChanged = changed => typed = entry.Text;
            SmartGlassTextEntrySurfaceCallbacks.OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate onFinished = payload => finished = payload;
            SmartGlassTextEntrySurfaceCallbacks.OnSmartGlassTextEntryTextChangedCallback += onChanged;
            SmartGlassTextEntrySurfaceCallbacks.OnSmartGlassTextEntryTextEntryFinishedCallback += onFinished;
            try
            {
                SmartGlassStub_SetTypedText("Player One");
                Assert.Equal("Player One", typed);
                Assert.False(finished);

                // The finished callback receives true, and the numeric result passed here is
                // stored on the entry as the matching TextEntryResult.
                SmartGlassStub_FinishTextEntry(2);
                Assert.True(finished);
                Assert.Equal((TextEntryResult)2, entry.Result);
            }
            finally
            {
                SmartGlassTextEntrySurfaceCallbacks.OnSmartGlassTextEntryTextChangedCallback -= onChanged;
                SmartGlassTextEntrySurfaceCallbacks.OnSmartGlassTextEntryTextEntryFinishedCallback -= onFinished;
            }
        }
    }
}
