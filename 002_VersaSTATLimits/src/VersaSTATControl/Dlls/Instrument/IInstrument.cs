/*
 * Declares the COM-visible entry interface, with lookup and connection calls plus two properties
 * that return the experiment and immediate objects.
 */
namespace VersaSTATControl
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public interface IInstrument
    {
        [DispId(1)]
        void Close();
        /// <summary>
        /// Connect takes the serial number as an int, but GetSerialNumber returns a string, so a
        /// value read back must be parsed before it is passed in.
        /// </summary>
        [DispId(2)]
        bool Connect(int iSerialNumber);
        [DispId(3)]
        int FindNext(int iStartIndex);
        [DispId(4)]
        bool GetIsLowCurrentInterfacePresent();
        [DispId(5)]
        bool GetIsPARSTAT4000();
        [DispId(6)]
        string GetModel();
        [DispId(7)]
        string GetOptions();
        [DispId(8)]
        string GetSerialNumber();

        /// <summary>
        /// These properties return the concrete Experiment and Immediate classes rather than the
        /// IExperiment and IImmediate interfaces.
        /// </summary>
        [DispId(9)]
        Experiment Experiment { get; }
        [DispId(10)]
        Immediate Immediate { get; }
    }
}
