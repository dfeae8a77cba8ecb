/*
 * Corrects a measured magnitude and phase for errors that depend on frequency, then gives the
 * corrected pair in polar and in rectangular form. The constructor only stores the raw magnitude,
 * phase, frequency, current range and a status word. Every property recomputes from those fields
 * on each read, so an instance caches nothing. Magnitude and Phase each choose at most one
 * polynomial, by exact current-range match and frequency band, and evaluate it at the frequency.
 * They then apply smaller corrections selected by bits 16, 32, 64 and 128 of the status word. Real
 * and Imaginary read both corrected properties and combine them, treating the phase as degrees.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using CenterSpace.NMath.Core;

namespace VersaSTATControl
{
    /// <summary>
    /// Class containing calibration data equations for the V3 Measurement board (V3) and the V4.2A HP module (V42A) for EIS measurements.
    /// These will be used with the new load cell.
    /// </summary>
    internal class CalibrateV3V42ALCI
    {
        /// <summary>
        /// Raw magnitude exactly as passed in. Magnitude multiplies it by correction factors but
        /// never writes the result back, so repeated reads of Magnitude return the same value.
        /// </summary>
        protected Double m_dMagnitude;
        /// <summary>
        /// Raw phase as passed in. Phase adds and subtracts offsets to it, and Real and Imaginary
        /// divide the corrected value by 57.295779 (180/π), so the code treats it as degrees.
        /// </summary>
        protected Double m_dPhase;
        /// <summary>
        /// Both the band selector and the argument of every polynomial and status correction. A
        /// value below a range's lowest band edge fails every band test and leaves the value
        /// unchanged by the range step. So does NaN, because every comparison with NaN is false.
        /// </summary>
        protected Double m_dFrequency;
        /// <summary>
        /// Compared with == against fixed literals from 200E-3 down to 4E-12. Only a double exactly
        /// equal to one of those literals selects a calibration. A range produced by arithmetic
        /// that differs in the last bit gets no range correction at all, though the status
        /// corrections still run.
        /// </summary>
        protected Double m_dIRange;
        /// <summary>
        /// Only bits 16, 32, 64 and 128 are read, each in its own if statement. Any other bits have
        /// no effect on either property, and a status of 0 skips every status correction.
        /// </summary>
        protected UInt32 m_uiStatus;
        /// <summary>
        /// Copies the five inputs with no validation and computes nothing. An instance with an
        /// unlisted range, a negative frequency or any status value is legal; it just returns
        /// values with fewer corrections applied, or none.
        /// </summary>
        public CalibrateV3V42ALCI(Double dMagnitude, Double dPhase, Double dFrequency, Double dIRange, UInt32 uiStatus)
        {
            m_dMagnitude = dMagnitude;
            m_dPhase = dPhase;
            m_dFrequency = dFrequency;
            m_dIRange = dIRange;
            m_uiStatus = uiStatus;
        }
        /// <summary>
        /// Result is the raw magnitude times at most one range polynomial, then times up to four
        /// status factors. The range branches form one else-if chain and each multiplies
        /// m_dMagnitude directly, so one polynomial factor applies or none does. The status factors
        /// multiply the running result, so two set bits compound.
        /// </summary>
        public Double Magnitude
        {
            // Nothing is memoised: each read parses one coefficient string, if a band matches, and
            // evaluates it. Callers that need the value repeatedly pay that cost each time.
            get
            {
                // The uncorrected magnitude is the fallback result. For example, range 3E-3 at
                // frequency 50 with status 0 matches no branch and returns m_dMagnitude unchanged.
                Double dRetVal = m_dMagnitude;
                // The 200E-3 range has a single band with no upper limit in the code. Any
                // frequency strictly above 1 evaluates the same polynomial, however large the
                // frequency.
                if (m_dIRange == 200E-3)
                {
                    // Strictly greater than 1, while Phase tests >= 1 for this range. At a
                    // frequency of exactly 1 the phase gets its range offset but the magnitude
                    // keeps its raw value.
                    if (m_dFrequency > 1)
                    {
                        // The coefficients are written with '.' decimals, and each '.' is replaced
                        // by the current thread's decimal separator before DoubleVector reads the
                        // text. This keeps the values intact when the text is read by that
                        // culture. The entries are separated by spaces, so a ',' separator does
                        // not split them. The polynomial takes the first entry as the constant
                        // term and each later entry as the next power of the frequency.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 1.00258507809765 1.68228801858814E-07 8.36563192922111E-12 -1.96460381518157E-15 1.19193755642764E-19 -3.57590389743256E-24 6.57841986449995E-29 -8.1795660864768E-34 7.27385638476258E-39 -4.79908283849435E-44 2.40871021555116E-49 -9.35714952584155E-55 2.84602631873755E-60 -6.82394842103383E-66 1.29316696277755E-71 -1.9335505436775E-77 2.2662147579362E-83 -2.05595347932284E-89 1.41352957349526E-95 -7.11438471766824E-102 2.47099586447698E-108 -5.29043906273836E-115 5.25986837795509E-122 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        // Views the polynomial through its base one-variable function type;
                        // Evaluate on that view returns the polynomial's value at the given
                        // argument.
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        // Multiplicative correction. The constant term is close to 1 and the later
                        // terms are tiny, so at frequency 2 the factor is about 1.00258507809765 +
                        // 2 × 1.68228801858814E-07 ≈ 1.0025854, and a raw 100 becomes about
                        // 100.2585.
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 20E-3)
                {
                    // The 20E-3 range repeats the 200E-3 layout: one band starting just above 1
                    // with no upper limit, and its own coefficient set.
                    if (m_dFrequency > 1)
                    {
                        // The string is parsed again on every read of Magnitude. Real and
                        // Imaginary both read Magnitude, so reading both of them parses this list
                        // twice.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.99906722036951 -9.52048264224923E-08 7.49446080060197E-11 -7.41820364769382E-15 3.35627923105897E-19 -8.70924862565238E-24 1.45823143569633E-28 -1.69043005594857E-33 1.42108543358294E-38 -8.94556573987663E-44 4.31300853808592E-49 -1.61817596563298E-54 4.77481133776107E-60 -1.11496832284279E-65 2.06469853808964E-71 -3.02572409793851E-77 3.48497203448077E-83 -3.11431815848636E-89 2.1135936294658E-95 -1.05205009494375E-101 3.61975780578003E-108 -7.68870203580513E-115 7.59386845558169E-122 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        // Multiplies m_dMagnitude rather than dRetVal, so the result never depends
                        // on another range branch. Only one branch of the else-if chain can run in
                        // any case.
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 2E-3)
                {
                    // The 2E-3 range is again a single band above 1. A frequency of 0.5, or
                    // exactly 1, leaves the magnitude raw before the status step.
                    if (m_dFrequency > 1)
                    {
                        // The coefficient lists differ in length from range to range, so each
                        // range has its own polynomial degree. The position of an entry fixes its
                        // power, so inserting or dropping one entry shifts every later coefficient
                        // to a different power.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.998969225513204 2.63525452550217E-07 -2.81254276837748E-11 9.24068653557221E-16 -1.46371118940714E-20 -2.96953654842688E-26 5.36272698431531E-30 -1.05844830733806E-34 1.18632332029872E-39 -9.00639272950411E-45 4.95927266347918E-50 -2.05323900679876E-55 6.52771157567027E-61 -1.61298870246168E-66 3.11477389474857E-72 -4.69863181595483E-78 5.50029040945979E-84 -4.924833641388E-90 3.28612610418047E-96 -1.5598058642695E-102 4.80200284677034E-109 -7.4570603958806E-116 -1.32480597366456E-123 1.6453523669709E-129 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 200E-6)
                {
                    // The 200E-6 range is the last range with a single open band above 1. Every
                    // smaller range below splits the frequency axis into several bands, each with
                    // its own fit.
                    if (m_dFrequency > 1)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.999026300021885 3.55786661986333E-07 -5.21738220253958E-11 2.86130828436963E-15 -1.00513249405492E-19 2.19271025566388E-24 -3.15468854845166E-29 3.13276697247818E-34 -2.21368226744465E-39 1.13227819996905E-44 -4.20039720026834E-50 1.1040254519217E-55 -1.87373538873985E-61 1.18665061643435E-67 3.58437560659149E-73 -1.34880668883874E-78 2.46921405993885E-84 -2.99177368485399E-90 2.53902363777118E-96 -1.50431750268626E-102 5.95890992683333E-109 -1.42258661798385E-115 1.55072666144528E-122 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        // Same multiply-the-raw-value pattern as the branches above. Any factor
                        // the polynomial yields is applied without clamping or a sign check.
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 20E-6)
                {
                    // From 20E-6 down to 200E-12 the magnitude axis has three bands: [1, 1000),
                    // [1000, 10000] and above 10000. Below 1 nothing matches. The edge 1000
                    // belongs to the middle band here, while Phase puts 1000 in its low band.
                    if (m_dFrequency >= 1 && m_dFrequency < 1000)
                    {
                        // Low-band fit for 20E-6, used only inside [1, 1000). A frequency of 999.9
                        // uses it, while 1000 falls to the next test.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.999280231343417 4.81437570021038E-05 -9.0007500117577E-06 5.46448405595644E-07 -1.62064945375742E-08 2.80893899566769E-10 -3.13852808864032E-12 2.40349563848441E-14 -1.31417611389352E-16 5.27586287050399E-19 -1.58450058171158E-21 3.60088616806733E-24 -6.22315837187838E-27 8.1675399726712E-30 -8.0706283615482E-33 5.89704929205869E-36 -3.08544110740017E-39 1.09190530590271E-42 -2.33843725151487E-46 2.28610801324644E-50 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        // The factor from the low-band polynomial scales the raw magnitude, and
                        // dRetVal then carries it into the status step.
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                    else if (m_dFrequency >= 1000 && m_dFrequency <= 10000)
                    {
                        // Middle band for 20E-6, from 1000 to 10000 with both ends included. At
                        // exactly 1000 this list is evaluated, not the low-band one, and at
                        // exactly 10000 this list is used, not the top-band one.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 1.45077169650151 -0.00349486730862473 1.17619917836614E-05 -2.29695049561806E-08 2.93472720090803E-11 -2.62183535904465E-14 1.70804830625356E-17 -8.34705799419125E-21 3.11989010982883E-24 -9.03475401824634E-28 2.04196801794602E-31 -3.60813795945609E-35 4.95852542441918E-39 -5.21558799163324E-43 4.04237206247704E-47 -2.08387652565025E-51 4.3088009721374E-56 3.244775421376E-60 -3.70596218565695E-64 1.87335087327205E-68 -5.5979262346195E-73 9.57539459776324E-78 -7.28990310632994E-83 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        // Fits in adjacent bands are separate polynomials. Crossing an edge, for
                        // instance from 999.999 to 1000, switches the factor to another formula,
                        // with nothing in the code joining them.
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Top band for 20E-6: every frequency above 10000 uses this fit, with no
                        // upper limit in the branch. The status corrections further down have
                        // their own band limits, which end at 1000000.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.993110816118838 1.32572401523367E-06 -1.6596581605846E-10 3.24014447639895E-15 -5.64410163822854E-20 8.22178090705064E-25 -8.83847043968747E-30 6.88349617008126E-35 -3.9561657395909E-40 1.71473387269547E-45 -5.70265466302281E-51 1.47271174994155E-56 -2.97422827584127E-62 4.70837608452958E-68 -5.82838927791385E-74 5.59726653509815E-80 -4.10885088172671E-86 2.24965107032949E-92 -8.82700942661089E-99 2.31967678005557E-105 -3.59236282887996E-112 2.39709447458165E-119 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                }
                else if (m_dIRange == 2E-6)
                {
                    // The 2E-6 range keeps the 20E-6 band edges and inclusivity, [1, 1000), [1000,
                    // 10000] and above 10000, but has three coefficient sets of its own.
                    if (m_dFrequency >= 1 && m_dFrequency < 1000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.996994743377944 -0.000159868558950429 1.85053784760903E-05 -8.71141437535053E-07 2.15140979125091E-08 -3.22710735370795E-10 3.21635767501074E-12 -2.25388233713141E-14 1.15179889874556E-16 -4.39581057935835E-19 1.27189731488015E-21 -2.81344550195106E-24 4.76967414065342E-27 -6.17665558157026E-30 6.04837902909959E-33 -4.39365376346136E-36 2.29077894830551E-39 -8.09207149014846E-43 1.73193908911914E-46 -1.69356626626223E-50 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency >= 1000 && m_dFrequency <= 10000)
                    {
                        // The entry order in the text becomes the order of the vector, which the
                        // polynomial reads as lowest power first. Reordering entries gives a
                        // different curve even though the same numbers remain.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 1.05329569066643 -0.000317117503646488 6.25993986278775E-07 -3.56089895174456E-10 -6.0227804079479E-13 1.39711933272148E-15 -1.39932554715176E-18 8.86105291037766E-22 -3.93668376537282E-25 1.28788908411845E-28 -3.18804565649038E-32 6.06701046443864E-36 -8.9508781167172E-40 1.02606511802821E-43 -9.10535564787652E-48 6.18971844223974E-52 -3.16091789990018E-56 1.1728391296749E-60 -2.98367664024736E-65 4.65262646582452E-70 -3.35240360397722E-75 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Top-band fit for 2E-6; used for every frequency above 10000 on this
                        // range.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.989299029938677 3.38624363171344E-06 -1.27156723755251E-09 4.584474320104E-14 -9.23258467368495E-19 1.23851809738215E-23 -1.18754773424622E-28 8.46887858459623E-34 -4.60956350435827E-39 1.94944204598395E-44 -6.48567084861092E-50 1.7112388138968E-55 -3.59641740540948E-61 6.02498751162263E-67 -8.02080958088586E-73 8.42053047256612E-79 -6.87792999716643E-85 4.2763450719204E-91 -1.95383334985741E-97 6.1808503965419E-104 -1.20880720713061E-110 1.1006263827661E-117 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                }
                else if (m_dIRange == 200E-9)
                {
                    // The 200E-9 range uses the same three-band split as the 20E-6 range. A
                    // frequency below 1 gets no range factor.
                    if (m_dFrequency >= 1 && m_dFrequency < 1000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 1.00328738008924 -9.08495144331838E-05 6.29287484098021E-06 -1.94431669533229E-07 3.30314945493988E-09 -3.57482343967161E-11 2.66371384226482E-13 -1.44210020129714E-15 5.90221188181554E-18 -1.87924336932778E-20 4.74395926227191E-23 -9.59574735571557E-26 1.56092149430332E-28 -2.03825487647019E-31 2.12310092835582E-34 -1.74536500676986E-37 1.11448861359494E-40 -5.39833177971534E-44 1.91259832298307E-47 -4.66665007127836E-51 6.99922751015745E-55 -4.85886122573453E-59 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency >= 1000 && m_dFrequency <= 10000)
                    {
                        // Middle-band fit for 200E-9. As in every branch, whatever value the
                        // polynomial returns, whether near 1 or far from it, multiplies the
                        // magnitude directly.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -0.0590383515011629 0.00835477007106789 -2.85855506452261E-05 5.62614823532415E-08 -7.25045559594278E-11 6.53171665247012E-14 -4.29599670257806E-17 2.12667686457582E-20 -8.09946999404813E-24 2.41103856638817E-27 -5.67263077979805E-31 1.06253484308011E-34 -1.59035527535985E-38 1.90257723690129E-42 -1.81285460838073E-46 1.36489472324909E-50 -8.00894245700265E-55 3.5826008284657E-59 -1.17922507398779E-63 2.69063234175546E-68 -3.79946432727953E-73 2.50025284390445E-78 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Above 10000 on the 200E-9 range. Like every top band, it is open-ended,
                        // so the polynomial is evaluated at whatever frequency is passed.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.592018579257959 -5.70693730768541E-05 3.03629338444686E-09 -9.84708971880922E-14 2.11308765696719E-18 -3.17073582213993E-23 3.46253225216473E-28 -2.83548944853481E-33 1.78125506296001E-38 -8.73278921222611E-44 3.38421735106086E-49 -1.04612220831086E-54 2.59437653361312E-60 -5.17551334532003E-66 8.30019355699951E-72 -1.06568017830126E-77 1.08612106842146E-83 -8.66302152615572E-90 5.28734752365159E-96 -2.38266235976092E-102 7.46612798458578E-109 -1.45200839958484E-115 1.31934979528228E-122 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                }
                else if (m_dIRange == 20E-9)
                {
                    // The 20E-9 range uses the same three-band layout, with the edge 1000 in the
                    // middle band and 10000 in the middle band.
                    if (m_dFrequency >= 1 && m_dFrequency < 1000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.998403166529512 2.68506364889332E-05 -1.87680843069591E-05 3.41049213607659E-07 -7.11291386570708E-09 1.03885946375283E-10 -1.03193765542592E-12 7.20843734022546E-15 -3.64803161187284E-17 1.37011295744023E-19 -3.89010169200324E-22 8.45900453174013E-25 -1.41959095508472E-27 1.84293331544056E-30 -1.84455709362799E-33 1.40895231732223E-36 -8.0567671496711E-40 3.33650899112025E-43 -9.4441079317521E-47 1.6336365993448E-50 -1.30191426447109E-54 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency >= 1000 && m_dFrequency <= 10000)
                    {
                        // Middle band for 20E-9. At frequency 1000 this polynomial is used, while
                        // the Phase getter uses its low-band polynomial for the same 1000.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.620074618207834 0.000929976314595133 -7.02351585981213E-06 1.52187071512215E-08 -1.89287482385363E-11 1.5681580249461E-14 -9.25729825220463E-18 4.04847875764505E-21 -1.34436515479396E-24 3.4440362852289E-28 -6.87268379263491E-32 1.07309011803065E-35 -1.31049854802784E-39 1.24483729830775E-43 -9.08875589203429E-48 4.99655757561414E-52 -1.99879759851959E-56 5.48679184393895E-61 -9.23495255078238E-66 7.18137410178542E-71 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                    else if (m_dFrequency > 10000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.0623326308772237 -4.33266740996938E-06 2.49620335239377E-10 -8.41662277445275E-15 1.83076182146495E-19 -2.74552397729545E-24 2.96753898731174E-29 -2.38725721758467E-34 1.46363302707182E-39 -6.95930616588677E-45 2.59848221257794E-50 -7.6826274963094E-56 1.80687637269602E-61 -3.38361571586492E-67 5.03010150726643E-73 -5.89162814828185E-79 5.36425860997458E-85 -3.71446526250046E-91 1.88834199409824E-97 -6.64020105814785E-104 1.44200371974331E-110 -1.45621542765679E-117 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                }
                else if (m_dIRange == 2E-9)
                {
                    // The 2E-9 range uses the same three bands. Its branch is reached only after
                    // every larger range literal has failed its equality test.
                    if (m_dFrequency >= 1 && m_dFrequency < 1000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.994843719285082 -0.000589693935864569 -0.000199596624183054 2.97078888040415E-06 -1.10287204560438E-08 -2.03626680020772E-10 3.60039548132045E-12 -3.00888232911894E-14 1.64168522555886E-16 -6.39226507716041E-19 1.84642034793474E-21 -4.03238299088539E-24 6.71097989977286E-27 -8.50831992604588E-30 8.14868511953812E-33 -5.78949778735804E-36 2.95419495971779E-39 -1.02232283939668E-42 2.14611508885507E-46 -2.06099953276656E-50 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency >= 1000 && m_dFrequency <= 10000)
                    {
                        // Middle-band fit for 2E-9, covering 1000 to 10000 inclusive.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 1.13619399922156 -0.00884072164639745 3.56294741098832E-05 -8.51487415547004E-08 1.32136328345813E-10 -1.41483115857187E-13 1.08975431997279E-16 -6.21741871709529E-20 2.68243300470757E-23 -8.87695583610263E-27 2.2735802294357E-30 -4.52605599898128E-34 7.00046884798957E-38 -8.36650627639667E-42 7.63564498901403E-46 -5.2134180275709E-50 2.5736951694736E-54 -8.66341428421958E-59 1.77683793032269E-63 -1.67315083240846E-68 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                    else if (m_dFrequency > 10000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.0170091205614545 2.24747639781594E-06 -1.71172017787193E-10 7.00775594160579E-15 -1.76552375089348E-19 2.95206474650845E-24 -3.4647883050149E-29 2.96840986717693E-34 -1.90793579662885E-39 9.37840790955775E-45 -3.57181445556817E-50 1.06253481298421E-55 -2.47768971905669E-61 4.52497401866576E-67 -6.4343835209761E-73 7.03858216883869E-79 -5.80184546143087E-85 3.48240955334198E-91 -1.43524964251131E-97 3.62916752919078E-104 -4.24219928959278E-111 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                }
                else if (m_dIRange == 200E-12)
                {
                    // The 200E-12 range is the last to use the three-band layout starting at 1.
                    // The two smaller ranges after it split the axis into five bands and start
                    // well below 1.
                    if (m_dFrequency >= 1 && m_dFrequency < 1000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 1.0170214471185 -0.0690391339075735 0.00211478959578001 -3.03087796496399E-05 1.19396695240728E-07 2.61462688648891E-09 -4.98622587736944E-11 4.49042664691542E-13 -2.62392202238826E-15 1.09059776737619E-17 -3.36414116886968E-20 7.8794697374343E-23 -1.4181999599566E-25 1.96996502564053E-28 -2.1065740086324E-31 1.71729526457474E-34 -1.04704854838209E-37 4.61917987070431E-41 -1.39155984347146E-44 2.55945911555748E-48 -2.16664216784981E-52 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency >= 1000 && m_dFrequency <= 10000)
                    {
                        // Middle-band fit for 200E-12. It is applied as a plain multiplier like
                        // the others, so the sign and size of its result carry straight into
                        // dRetVal.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -0.156269114419344 0.000768301041742988 -4.97693651007881E-07 -2.89756307274747E-09 8.29970476881471E-12 -1.11472927347111E-14 9.42181216137469E-18 -5.52110145139096E-21 2.35475066827318E-24 -7.51989290076332E-28 1.82910958787631E-31 -3.42038759341825E-35 4.93182375627101E-39 -5.46589645673927E-43 4.60940635241439E-47 -2.90133534386046E-51 1.31863701691098E-55 -4.08413095281692E-60 7.70757657253107E-65 -6.68189223728401E-70 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                    else if (m_dFrequency > 10000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -130.454412763276 0.0294852341056529 -2.66760374183989E-06 1.22679864900661E-10 -3.36071407450467E-15 5.96369088553479E-20 -7.26534339382809E-25 6.3354154223887E-30 -4.076611082591E-35 1.97920415004887E-40 -7.36605721752426E-46 2.12369193458422E-51 -4.76984758498269E-57 8.35256377397113E-63 -1.13522580930124E-68 1.18447706267496E-74 -9.30120469428533E-81 5.31546945387758E-87 -2.08575840145698E-93 5.02323809878251E-100 -5.59646850698042E-107 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);   
                    }
                }
                else if (m_dIRange == 20E-12)
                {
                    // The 20E-12 range uses five bands: [0.01, 5], (5, 100], (100, 1000], (1000,
                    // 10000] and above 10000. Unlike the larger ranges, frequencies between 0.01
                    // and 1 are corrected, and 1000 falls in the third band.
                    if (m_dFrequency >= 0.01 && m_dFrequency <= 5)
                    {
                        // This literal is a regular string rather than verbatim. It has no
                        // backslashes, so the text is the same, and the culture rewrite and
                        // parsing work as in the other branches.
                        Polynomial PolyCal = new Polynomial(new DoubleVector("[ 0.996206796617746 -0.148663321644707 1.87772852321667 -49.6436470972755 376.62809294259 -1752.18306756134 5565.95117745079 -12574.640958188 20762.3074680794 -25560.6138416234 23790.9742630635 -16880.6063550067 9156.41590433945 -3785.76958123901 1181.54952177075 -273.178487553001 45.2822349197012 -5.08090359469521 0.34517466587579 -0.0107073394610692 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 5 && m_dFrequency <= 100)
                    {
                        // Second band, (5, 100]. A frequency of exactly 5 stays in the first band,
                        // and anything above 5 up to 100 inclusive lands here.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.931505338650944 -0.721217720405961 0.301511426275994 -0.0760587079871819 0.0124940503198241 -0.00141178737999 0.000114271915360845 -6.82929411739356E-06 3.08257017733528E-07 -1.06846444071213E-08 2.87704048337949E-10 -6.06148785804916E-12 1.00219384785784E-13 -1.29862545782803E-15 1.31061158451433E-17 -1.01754281290618E-19 5.95136882445222E-22 -2.53333156312998E-24 7.39925586556467E-27 -1.32472140694952E-29 1.09523820805172E-32 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        // Third band, (100, 1000]. Here 1000 is the inclusive top of the band,
                        // unlike the three-band ranges, where 1000 starts the middle band.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -0.293969042941215 0.0253387005702631 -0.000877605369721915 1.76236696565877E-05 -2.30849363167256E-07 2.10498148191709E-09 -1.39239506757887E-11 6.87075684691149E-14 -2.57856204621561E-16 7.45735851016528E-19 -1.67557423294294E-21 2.93573551460779E-24 -4.00793666492465E-27 4.23936158113681E-30 -3.43317135310436E-33 2.08544086739221E-36 -9.1836463800035E-40 2.76519616858991E-43 -5.08751088770046E-47 4.31025046173037E-51 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Fourth band, (1000, 10000]. A frequency of exactly 1000 never reaches
                        // this polynomial on the 20E-12 range.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.324016481722468 -0.0022425914674089 7.61233794285997E-06 -1.54111820886403E-08 2.06972874901405E-11 -1.95061608123721E-14 1.3366202721221E-17 -6.8257202639092E-21 2.6445313926979E-24 -7.87254489894088E-28 1.8155927911962E-31 -3.25681467092221E-35 4.54224356978357E-39 -4.89915130322669E-43 4.03929999041793E-47 -2.49467997979211E-51 1.11565172001512E-55 -3.40786246220377E-60 6.35466091554496E-65 -5.4518145812053E-70 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Open top band for 20E-12: any frequency above 10000 uses this list.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.0434195567530571 -3.55511702492394E-06 2.71924564413322E-10 -1.10099703563441E-14 2.68403181475413E-19 -4.28190453823328E-24 4.72715367521308E-29 -3.76305509349015E-34 2.22706483624811E-39 -1.00204905474329E-44 3.48232983585008E-50 -9.4437352390574E-56 2.00921558589247E-61 -3.35518361281076E-67 4.37622451942893E-73 -4.408010583084E-79 3.3600832712179E-85 -1.87346976784141E-91 7.20527019779994E-98 -1.70770509420046E-104 1.878945642487E-111 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 4E-12)
                {
                    // The 4E-12 range uses the same five bands as 20E-12, except that the lowest
                    // band starts at 0.001. A frequency of 0.005 is corrected on this range but
                    // left raw on the 20E-12 range.
                    if (m_dFrequency >= 0.001 && m_dFrequency <= 5)
                    {
                        // A regular, non-verbatim string like its 20E-12 counterpart. The
                        // coefficients of this low band are much larger in size than in the high
                        // bands, and the same parsing applies.
                        Polynomial PolyCal = new Polynomial(new DoubleVector("[ 1.00069030769465 0.0601823305705969 -29.8782317856951 146.006598407641 -176.732429431437 -1033.43054470737 5848.11570717585 -15567.9236884264 27014.8682151192 -33439.9670793997 30710.7436935775 -21331.9376881447 11296.749308105 -4559.14991854745 1390.37506258021 -314.607962679707 51.130432864925 -5.6353169380088 0.3767124798263 -0.0115176681524819 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 5 && m_dFrequency <= 100)
                    {
                        // (5, 100] band for 4E-12.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.336306183448264 -0.284408943713996 0.125160059703133 -0.032568044265158 0.00545481315492294 -0.000624183647978138 5.09558151991134E-05 -3.06401632492792E-06 1.38945381587619E-07 -4.83385326271088E-09 1.30557296822582E-10 -2.75774345959844E-12 4.56973342956254E-14 -5.93284285408912E-16 5.99775256524002E-18 -4.66351728335769E-20 2.73115576698613E-22 -1.16391749298658E-24 3.4029745445857E-27 -6.09793350089542E-30 5.04553695255762E-33 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        // (100, 1000] band for 4E-12, with 1000 included.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.112032422755604 -0.00712837069804519 0.000211297795740476 -3.60283104361107E-06 3.96889458995329E-08 -3.00822445071141E-10 1.6307470853969E-12 -6.48022535390681E-15 1.91501750155444E-17 -4.22968497108071E-20 6.9378298035408E-23 -8.23896612057351E-26 6.58977443541697E-29 -2.67338297564021E-32 -8.75218490050408E-36 2.14896434193288E-38 -1.57176610741084E-41 6.3909624537044E-45 -1.44529182210661E-48 1.4266551734124E-52 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // (1000, 10000] band for 4E-12.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.133071740121881 -0.000965567944460674 3.27688025312503E-06 -6.47755340737389E-09 8.38789328788993E-12 -7.58853572724719E-15 4.99473537133142E-18 -2.45787141359237E-21 9.21483741302188E-25 -2.66602080266948E-28 5.99978352529309E-32 -1.05400819309865E-35 1.44414109436971E-39 -1.53427216901153E-43 1.2488346727127E-47 -7.62870933005803E-52 3.37980079098674E-56 -1.02411704014536E-60 1.89649696400689E-65 -1.61735028185034E-70 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Above 10000 for 4E-12. This is the last range branch, and a range
                        // matching none of the literals skips every branch and keeps the raw
                        // magnitude.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.011311466916835 -5.62057193190629E-07 5.09782360705338E-11 -2.36259631859054E-15 6.30255979579476E-20 -1.08457801421501E-24 1.28624123152736E-29 -1.09746601684864E-34 6.94265817943075E-40 -3.32693562405499E-45 1.22592436489105E-50 -3.50747960691454E-56 7.83025319019413E-62 -1.36423439325525E-67 1.84570423684816E-73 -1.9171405596754E-79 1.4983434382023E-85 -8.51820592665812E-92 3.32286640330544E-98 -7.94920640525367E-105 8.7892780516302E-112 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dMagnitude * Poly.Evaluate(m_dFrequency);
                    }
                }

                // The status corrections run after the range step whether or not a range matched.
                // Bits 16, 32, 64 and 128 are each tested separately. Each uses the bands (1000,
                // 10000], (10000, 100000], (100000, 500000] and (500000, 1000000]. Frequencies at
                // or below 1000, or above 1000000, get no status factor.
                if ((m_uiStatus & 16u) != 0)
                {
                    // At or below 1000 the bit-16 block changes nothing. The same holds for the
                    // other three bits, so low-frequency readings depend only on the range
                    // polynomial.
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Quadratic factor for bit 16. At frequency 5000 it is −4.103888e-12 ×
                        // 25e6 + 4.420954e-08 × 5000 + 1.00021 ≈ −0.0001026 + 0.000221 + 1.00021 ≈
                        // 1.000328, so the magnitude rises by about 0.033 %.
                        dRetVal = dRetVal * (-4.103888e-12 * Math.Pow(m_dFrequency, 2) + 4.420954e-08 * m_dFrequency + 1.00021);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        // At 10000 the previous band still applies, because its upper bound is
                        // inclusive. For 50000 this factor is 2.179586e-14 × 2.5e9 − 2.700012e-08
                        // × 50000 + 1.000624 ≈ 0.999328.
                        dRetVal = dRetVal * (2.179586e-14 * Math.Pow(m_dFrequency, 2) - 2.700012e-08 * m_dFrequency + 1.000624);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        // (100000, 500000] band for bit 16. The factor multiplies dRetVal, so it
                        // stacks on the range factor rather than replacing it.
                        dRetVal = dRetVal * (-1.535828e-13 * Math.Pow(m_dFrequency, 2) - 1.250848e-08 * m_dFrequency + 1.001377);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // Last bit-16 band, ending at 1000000 inclusive. Above that, bit 16 has no
                        // effect.
                        dRetVal = dRetVal * (-1.354691e-14 * Math.Pow(m_dFrequency, 2) - 1.484514e-07 * m_dFrequency + 1.033573);
                    }
                }
                // Bit 32 is checked even when bit 16 already applied a factor. With both set, the
                // two factors multiply together on dRetVal.
                if ((m_uiStatus & 32u) != 0)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Bit-32 quadratic for (1000, 10000], with the same form as bit 16 but
                        // with its own coefficients.
                        dRetVal = dRetVal * (-2.44756e-12 * Math.Pow(m_dFrequency, 2) + 2.943716e-08 * m_dFrequency + 1.000279);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        // At frequency 50000 this gives −9.366591e-13 × 2.5e9 + 1.261196e-08 ×
                        // 50000 + 1.000444 ≈ 0.998733. With bit 16 also set, the total status
                        // factor is about 0.999328 × 0.998733 ≈ 0.998062.
                        dRetVal = dRetVal * (-9.366591e-13 * Math.Pow(m_dFrequency, 2) + 1.261196e-08 * m_dFrequency + 1.000444);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        // (100000, 500000] band for bit 32.
                        dRetVal = dRetVal * (-2.637435e-13 * Math.Pow(m_dFrequency, 2) - 1.700918e-07 * m_dFrequency + 1.01332);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // Top bit-32 band up to 1000000.
                        dRetVal = dRetVal * (2.023409e-13 * Math.Pow(m_dFrequency, 2) - 6.19406e-07 * m_dFrequency + 1.118836);
                    }

                }
                // Bit 64 is independent of bits 16 and 32 and uses the same four frequency bands.
                if ((m_uiStatus & 64u) != 0)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Bit-64 factor for (1000, 10000]. Its constant term is just under 1, so
                        // near 1000 this factor lowers the magnitude slightly.
                        dRetVal = dRetVal * (1.316745e-12 * Math.Pow(m_dFrequency, 2) + 7.871731e-09 * m_dFrequency + 0.9998779);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        // (10000, 100000] band for bit 64.
                        dRetVal = dRetVal * (1.194263e-13 * Math.Pow(m_dFrequency, 2) + 1.295647e-08 * m_dFrequency + 1.00014);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        // (100000, 500000] band for bit 64.
                        dRetVal = dRetVal * (2.203424e-13 * Math.Pow(m_dFrequency, 2) + 5.071849e-09 * m_dFrequency + 0.9996741);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // (500000, 1000000] band for bit 64.
                        dRetVal = dRetVal * (7.292459e-14 * Math.Pow(m_dFrequency, 2) + 1.545753e-07 * m_dFrequency + 0.9627309);
                    }
                }
                // Bit 128 is the last status correction. With all four bits set, four factors
                // multiply the range-corrected value.
                if ((m_uiStatus & 128u) != 0)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Bit-128 quadratic for (1000, 10000].
                        dRetVal = dRetVal * (7.677762e-13 * Math.Pow(m_dFrequency, 2) + 8.479345e-09 * m_dFrequency + 0.9997711);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        // (10000, 100000] band for bit 128.
                        dRetVal = dRetVal * (1.022878e-12 * Math.Pow(m_dFrequency, 2) - 2.298467e-08 * m_dFrequency + 1.00012);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        // (100000, 500000] band for bit 128.
                        dRetVal = dRetVal * (4.767827e-13 * Math.Pow(m_dFrequency, 2) + 1.125922e-07 * m_dFrequency + 0.9913375);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // The only cubic among the magnitude status factors. Math.Pow with
                        // exponents 3 and 2 gives the frequency cubed and squared, and the factor
                        // is added up like the quadratics.
                        dRetVal = dRetVal * (-8.028328e-19 * Math.Pow(m_dFrequency, 3) + 1.543976e-12 * Math.Pow(m_dFrequency, 2) - 3.60555e-07 * m_dFrequency + 1.061815);
                    }
                }
                // Raw magnitude × range factor (or 1) × each applicable status factor. With range
                // 20E-6 at frequency 1000 and status 0, the middle-band factor is the only one
                // applied.
                return dRetVal;
            }
        }
        /// <summary>
        /// Result is the raw phase plus at most one range polynomial, minus up to four status
        /// offsets. Both corrections are additive, in the phase's own units, while Magnitude
        /// applies its corrections as multipliers. Because these are sums, the order in which the
        /// status bits are handled does not change the value.
        /// </summary>
        public Double Phase
        {
            get
            {
                // The uncorrected phase is returned when no range and no status band matches.
                Double dRetVal = m_dPhase;
                // The 200E-3 range uses one open band from 1 upward, with 1 included.
                if (m_dIRange == 200E-3)
                {
                    // An inclusive lower bound, unlike the strict > 1 in Magnitude for the same
                    // range.
                    if (m_dFrequency >= 1)
                    {
                        // The polynomial value is added, not multiplied. At frequency 1 it is
                        // about 0.0027147 − 0.0000549 ≈ 0.00266, so a raw phase of −45 becomes
                        // about −44.99734.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.00271470000851359 -5.49350175871414E-05 1.01790753454799E-09 -1.24454596629406E-13 6.37807710526635E-18 -1.82163315182585E-22 3.30291259147584E-27 -4.10924170044903E-32 3.6863436646821E-37 -2.46570391246597E-42 1.25861473245763E-47 -4.98261726607121E-53 1.54631637810217E-58 -3.7855869800181E-64 7.32651589395689E-70 -1.1186921174587E-75 1.3385309606433E-81 -1.23906287828365E-87 8.68680006095001E-94 -4.45500677911452E-100 1.57540889870772E-106 -3.43132068810706E-113 3.46755501686169E-120 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        // Adds to m_dPhase rather than dRetVal, so at most one range offset is
                        // ever included.
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 20E-3)
                {
                    // The 20E-3 range uses a single band from 1 upward.
                    if (m_dFrequency >= 1)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -0.00636749433658649 2.49454197010068E-08 -4.58326604993057E-09 3.08587884668157E-13 -1.09906307053623E-17 2.37895504851045E-22 -3.41372893864466E-27 3.439205346598E-32 -2.5306040838362E-37 1.39828407655354E-42 -5.91652796259805E-48 1.94283335312634E-53 -4.99219682528584E-59 1.00751073487266E-64 -1.59574061956695E-70 1.97200283907429E-76 -1.87872552392139E-82 1.35161182582572E-88 -7.09591122335631E-95 2.56352656331762E-101 -5.69436543239594E-108 5.86019886856877E-115 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 2E-3)
                {
                    // The 2E-3 range uses a single band from 1 upward.
                    if (m_dFrequency >= 1)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.0143017961609607 -0.000303180599538938 3.34590365439371E-09 -2.66922917399699E-13 1.07017887619973E-17 -2.52138333267029E-22 3.866731691269E-27 -4.11586048216084E-32 3.17516641490149E-37 -1.82954960667938E-42 8.04213741075703E-48 -2.73602979590818E-53 7.26967404160204E-59 -1.51493945025577E-64 2.47493222276402E-70 -3.15201421777459E-76 3.09241827352574E-82 -2.28949029819867E-88 1.23609065172948E-94 -4.58917358806472E-101 1.04685535640621E-107 -1.10554919164475E-114 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 200E-6)
                {
                    // The 200E-6 range is the last with a single band. Frequencies below 1 keep
                    // the raw phase on all four of these ranges.
                    if (m_dFrequency >= 1)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -0.0132273995600439 -0.000341236363915163 -1.60599744085407E-08 1.28576332840165E-12 -5.3338635271075E-17 1.33947904412245E-21 -2.22303991021549E-26 2.58428046025819E-31 -2.19160148626414E-36 1.39601261302463E-41 -6.82183646482717E-47 2.59624216416303E-52 -7.77412831744295E-58 1.84253434916044E-63 -3.46336923472374E-69 5.15188626077874E-75 -6.02314132546358E-81 5.46332679354161E-87 -3.76324976076766E-93 1.90105780884367E-99 -6.63770449322053E-106 1.43061934943318E-112 -1.43354067155333E-119 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 20E-6)
                {
                    // From 20E-6 down to 200E-12 the phase bands are [1, 1000], (1000, 10000] and
                    // above 10000. The edge 1000 belongs to the low band here, the reverse of
                    // Magnitude, so at exactly 1000 the two properties use fits from different
                    // bands.
                    if (m_dFrequency >= 1 && m_dFrequency <= 1000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -0.0192665868700632 0.00410694596610317 -0.00047379352929898 2.11304642335799E-05 -5.26891947486056E-07 8.08979466299152E-09 -8.12674041899327E-11 5.55576302166042E-13 -2.64174652016369E-15 8.74776545461031E-18 -1.94514999985029E-20 2.46581338552994E-23 1.10823441547687E-27 -7.77588745064623E-29 1.80444079292241E-31 -2.40582781146412E-34 2.13009124417053E-37 -1.27604679679459E-40 4.99559389585463E-44 -1.15693395785524E-47 1.20375257387083E-51 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Middle band for 20E-6 phase. The constant term is large compared with
                        // the low-band fit, so most of the offset in this band comes from this
                        // list.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -7.23052349040892 0.0446274482853947 -0.000118153168562099 1.57525938223881E-07 -9.87916786478633E-11 -1.35068084293268E-14 8.2754597849675E-17 -8.0841199599393E-20 4.72016317303646E-23 -1.92789319173391E-26 5.83936005129374E-30 -1.35022966768045E-33 2.42112560205817E-37 -3.39225011183969E-41 3.71886118859077E-45 -3.17548682698744E-49 2.08832468413782E-53 -1.03657120545737E-57 3.75383287603447E-62 -9.35427060851285E-67 1.43336514658302E-71 -1.01771513284942E-76 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Open top band for 20E-6 phase; every frequency above 10000 adds this
                        // polynomial.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -12.7528259922128 0.00175147657099569 -2.36282509284353E-07 1.08032866836219E-11 -2.99460946515764E-16 5.51564124107303E-21 -7.13291471734393E-26 6.73779366422587E-31 -4.7867494099254E-36 2.61378040530561E-41 -1.11466216874464E-46 3.75492056717691E-52 -1.00663940695743E-57 2.15595917390013E-63 -3.69015754346054E-69 5.03014948764163E-75 -5.41743321392266E-81 4.54671504426356E-87 -2.90859858316509E-93 1.36885820437308E-99 -4.46461093562143E-106 9.00924248759806E-113 -8.4690654415982E-120 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 2E-6)
                {
                    // The 2E-6 range uses the same three phase bands as 20E-6.
                    if (m_dFrequency >= 1 && m_dFrequency <= 1000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -0.0022416339620785 -0.00724853248890069 0.000587490997438857 -2.93784088583905E-05 7.85212668640777E-07 -1.27692252472545E-08 1.36647402717584E-10 -1.01471223411187E-12 5.42549153535546E-15 -2.14302791650094E-17 6.36148703436409E-20 -1.43380671480611E-22 2.46383531501515E-25 -3.22127893455531E-28 3.17525618738655E-31 -2.31672132693056E-34 1.2112494904669E-37 -4.28544888121263E-41 9.17871171199039E-45 -8.97629631983416E-49 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // (1000, 10000] phase band for 2E-6. A frequency of exactly 1000 uses the
                        // low-band list above instead.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 14.5696479160581 -0.127928620136436 0.000468732269078002 -1.01635078051771E-06 1.43788328783187E-09 -1.41763938388283E-12 1.01641773761261E-15 -5.46052658518346E-19 2.24659417591093E-22 -7.19250759811259E-26 1.81236301712141E-29 -3.62137508647745E-33 5.7607644254574E-37 -7.29894099888418E-41 7.34122681574121E-45 -5.81598260662402E-49 3.58027666419629E-53 -1.67541550576902E-57 5.75350811732149E-62 -1.36613601236711E-66 2.00271010476008E-71 -1.36504738672803E-76 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Above 10000 for 2E-6 phase.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.473981983422832 -0.00287099871826425 2.8523505801975E-08 -1.51607540927372E-13 6.55599568609335E-18 -3.13094343481042E-22 6.99915315294791E-27 -9.43987285287445E-32 8.65411172174386E-37 -5.73679866321356E-42 2.85223508712025E-47 -1.08852693785363E-52 3.23651070172753E-58 -7.56357996329018E-64 1.39460175572079E-69 -2.02698773871069E-75 2.30842997443887E-81 -2.03476463125113E-87 1.35940599765158E-93 -6.65029795277217E-100 2.2458760634827E-106 -4.67718685871189E-113 4.52506246736313E-120 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 200E-9)
                {
                    // The 200E-9 range uses the same three phase bands.
                    if (m_dFrequency >= 1 && m_dFrequency <= 1000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -0.0145235005200348 -0.0199917846358564 -0.000337640318668756 1.55629214091746E-05 -3.86528797776168E-07 5.94594172310178E-09 -6.12647180775425E-11 4.44706720214511E-13 -2.35561569938853E-15 9.34174370978771E-18 -2.82604242220637E-20 6.60865403466972E-23 -1.20485721501945E-25 1.71963638434431E-28 -1.92070065807039E-31 1.6698146615831E-34 -1.11690568227021E-37 5.63249987555524E-41 -2.07040169385248E-44 5.23450509115865E-48 -8.14587788567038E-52 5.9196731834505E-56 -1.05685179372758E-61 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Middle phase band for 200E-9. The offset is added without any wrap to a
                        // fixed interval, so the result can leave ±180 if the polynomial is large.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -97.3763510569923 0.704868718435158 -0.00235185749392371 4.39023826269358E-06 -5.33366642046878E-09 4.5154633672237E-12 -2.78124303246317E-15 1.28398773371999E-18 -4.53799238908399E-22 1.2464046681972E-25 -2.68744701731225E-29 4.57587729010404E-33 -6.16466541013891E-37 6.55701467840821E-41 -5.46858519593354E-45 3.53035762113946E-49 -1.7268505828867E-53 6.18113728103725E-58 -1.5260208018475E-62 2.32095343303531E-67 -1.63805543261995E-72 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Top phase band for 200E-9.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -63.4572223248207 -0.000276196928814134 -1.22667954855681E-07 1.19959410563303E-11 -5.06328654198759E-16 1.24490130890144E-20 -2.00561355982459E-25 2.25808554444037E-30 -1.85199066060201E-35 1.13895966691698E-40 -5.36278115944824E-46 1.96230659581846E-51 -5.6373894514104E-57 1.2793177256899E-62 -2.29836606233371E-68 3.26262764255159E-74 -3.63524047294052E-80 3.13910364294284E-86 -2.05671870888178E-92 9.87606211776459E-99 -3.27625086512349E-105 6.70690088311312E-112 -6.38235785309033E-119 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 20E-9)
                {
                    // The 20E-9 range uses the same three phase bands.
                    if (m_dFrequency >= 1 && m_dFrequency <= 1000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 0.0198426561211404 -0.264506429526795 0.00222059308283033 -0.000108469905166332 3.02211343808802E-06 -5.05783559977038E-08 5.5977252969152E-10 -4.34203243115881E-12 2.45470953680884E-14 -1.03964507752868E-16 3.36370275611104E-19 -8.42616157756919E-22 1.6480649141301E-24 -2.52656451054637E-27 3.03392458414781E-30 -2.83735265779537E-33 2.04199920493261E-36 -1.10780056322041E-39 4.37787327734539E-43 -1.18838170645379E-46 1.97983582609371E-50 -1.52526987992023E-54 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Middle phase band for 20E-9.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -96.6901575222036 0.416912968413077 -0.0016395383548064 3.31049748013556E-06 -4.20094721907549E-09 3.67501337008792E-12 -2.33864232382885E-15 1.12179981004874E-18 -4.15777983651369E-22 1.21118869217015E-25 -2.80358612500689E-29 5.18591261499473E-33 -7.67212138506337E-37 9.04317188576109E-41 -8.41784443005011E-45 6.09656411958867E-49 -3.35637175728587E-53 1.35430566369278E-57 -3.76979188239282E-62 6.45826140386417E-67 -5.12470396141447E-72 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Top phase band for 20E-9.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 18.5231498523863 -0.0171476433094654 1.81505143948818E-06 -9.41940443396055E-11 2.85325769554852E-15 -5.57214324639498E-20 7.46605411730067E-25 -7.16408708146404E-30 5.0774636432498E-35 -2.71898748821498E-40 1.11854972842736E-45 -3.57660902607565E-51 8.95505614816656E-57 -1.76148394493011E-62 2.71946114819823E-68 -3.27599423921838E-74 3.04262766422902E-80 -2.13424477376209E-86 1.09266826866893E-92 -3.85043222825553E-99 8.34509173521323E-106 -8.38204730108566E-113 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 2E-9)
                {
                    // The 2E-9 range uses the same three phase bands.
                    if (m_dFrequency >= 1 && m_dFrequency <= 1000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -0.134315868738517 -0.995539054993955 0.00205510585768991 0.000146628298032255 -2.64138594817183E-06 2.12522937714615E-08 -6.14944143194782E-11 -4.28477437455016E-13 5.86436701930609E-15 -3.43359999621906E-17 1.29127406426482E-19 -3.42586430158641E-22 6.64416354243933E-25 -9.5424430220622E-28 1.01406542814844E-30 -7.8679407967276E-34 4.32909516940461E-37 -1.59882289814481E-40 3.55141595498459E-44 -3.58291732774689E-48 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Middle phase band for 2E-9. This list is shorter than most others, so
                        // the polynomial has a lower degree.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -596.762778900353 4.47958861616042 -0.0164945717997727 3.46246348461227E-05 -4.66098855909186E-08 4.30240722000923E-11 -2.84173314388871E-14 1.38258807598381E-17 -5.05505484364574E-21 1.40736537022376E-24 -3.00583310246647E-28 4.93504671923183E-32 -6.20615976067951E-36 5.91679021369192E-40 -4.19461415378258E-44 2.13915773775929E-48 -7.40661695025561E-53 1.55680021447928E-57 -1.49766699509224E-62 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Top phase band for 2E-9.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -61.4128992927607 0.0127375703686282 -1.34622869389972E-06 7.36435959815538E-11 -2.4095582084305E-15 5.06111444850964E-20 -7.21399995197787E-25 7.27659404989003E-30 -5.35956610315355E-35 2.95060449095422E-40 -1.23481881477394E-45 3.97331617829466E-51 -9.89306099798545E-57 1.90875748022439E-62 -2.8423714758096E-68 3.2325239092433E-74 -2.75345031352218E-80 1.69920021388294E-86 -7.16955174324243E-93 1.84927550845099E-99 -2.19826526947699E-106 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 200E-12)
                {
                    // The 200E-12 range is the last range with the three-band phase layout.
                    if (m_dFrequency >= 1 && m_dFrequency <= 1000)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -0.563724118861665 -10.3622144804761 0.6118666067568 -0.0195286875470346 0.000379437197908121 -4.84742463796578E-06 4.30468586372223E-08 -2.76524891919551E-10 1.32236174245041E-12 -4.80518900707417E-15 1.34583894385101E-17 -2.93156756953019E-20 4.98751308770908E-23 -6.62479615223024E-26 6.83226517844727E-29 -5.40653871055038E-32 3.21595116985528E-35 -1.38963114575125E-38 4.11349518119059E-42 -7.45340169603778E-46 6.22891829294612E-50 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Middle phase band for 200E-12.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 248.514973480321 -1.67963068427078 0.00437470558498469 -6.16696503725468E-06 5.26573830280908E-09 -2.76907471540686E-12 7.69465302299423E-16 4.12191381139798E-20 -1.45855070342808E-22 7.43082695992809E-26 -2.30357866754682E-29 5.03711047018835E-33 -8.13328731372326E-37 9.84230742247024E-41 -8.91539847917312E-45 5.95880223320131E-49 -2.85117557240711E-53 9.23463728685026E-58 -1.81257258544257E-62 1.62692056362063E-67 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Top phase band for 200E-12, open-ended above 10000.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -130.454412763276 0.0294852341056529 -2.66760374183989E-06 1.22679864900661E-10 -3.36071407450467E-15 5.96369088553479E-20 -7.26534339382809E-25 6.3354154223887E-30 -4.076611082591E-35 1.97920415004887E-40 -7.36605721752426E-46 2.12369193458422E-51 -4.76984758498269E-57 8.35256377397113E-63 -1.13522580930124E-68 1.18447706267496E-74 -9.30120469428533E-81 5.31546945387758E-87 -2.08575840145698E-93 5.02323809878251E-100 -5.59646850698042E-107 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 20E-12)
                {
                    // The 20E-12 phase uses the same five bands as its magnitude: [0.01, 5], (5,
                    // 100], (100, 1000], (1000, 10000] and above 10000. Frequencies below 0.01
                    // keep the raw phase.
                    if (m_dFrequency >= 0.01 && m_dFrequency <= 5)
                    {
                        // A regular string like the matching magnitude literal. It parses the same
                        // way after the separator rewrite.
                        Polynomial PolyCal = new Polynomial(new DoubleVector("[ 0.0784368685696439 -127.719004850919 257.283480745985 -1444.25393833685 4250.64863722491 848.479092647323 -44468.9398656559 156053.194890811 -307444.673606342 406935.016023003 -385994.962836768 270509.995067314 -142093.955820075 56155.8174451243 -16604.9555432492 3615.27105048626 -562.001854152353 58.9776684298654 -3.74117346685631 0.108273216316257 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 5 && m_dFrequency <= 100)
                    {
                        // (5, 100] phase band for 20E-12.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -27.1646536358256 -52.8743825974802 25.5199894592697 -7.04572446067505 1.25981072355999 -0.155340608426995 0.0137847903410831 -0.000906381231313719 4.50855775969368E-05 -1.72266262948062E-06 5.11218568622264E-08 -1.18716018473641E-09 2.16613871560152E-11 -3.10741936633346E-13 3.49326814585115E-15 -3.05314838067581E-17 2.04589220648356E-19 -1.02757127778367E-21 3.73033560529463E-24 -9.20689076479088E-27 1.37608814693985E-29 -9.34520665276933E-33 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        // (100, 1000] phase band for 20E-12, with 1000 included.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 170.469512470645 -13.8400655843397 0.450567700685863 -0.0086364968074593 0.000110757816562347 -1.00722761025437E-06 6.71299014926419E-09 -3.35349086578122E-11 1.27671793694632E-13 -3.74938975387244E-16 8.56063488458756E-19 -1.52513597968672E-21 2.11844791283036E-24 -2.28088524702377E-27 1.88072329945113E-30 -1.16327277228426E-33 5.21540861847108E-37 -1.59823252006481E-40 2.99116892296888E-44 -2.57623122108104E-48 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // (1000, 10000] phase band for 20E-12.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 684.888089479296 -5.5885538626694 0.0194152349986948 -3.83982829410909E-05 4.87830919584351E-08 -4.2621225569889E-11 2.67654973140236E-14 -1.24567891444215E-17 4.39055860105369E-21 -1.18974121754467E-24 2.50271389155351E-28 -4.10695424394562E-32 5.25829548954058E-36 -5.22629142999592E-40 3.98657905733055E-44 -2.28709370270729E-48 9.53951810279352E-53 -2.72861271259298E-57 4.78312746544239E-62 -3.87232028948495E-67 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Top phase band for 20E-12.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 282.121298033135 -0.0645671813117984 5.65708992993118E-06 -2.64420669366006E-10 7.46568500401963E-15 -1.378463670988E-19 1.75573863909069E-24 -1.60317061191965E-29 1.07986974599692E-34 -5.48085741937938E-40 2.12831320037771E-45 -6.3873932745199E-51 1.4895093342855E-56 -2.70060981428367E-62 3.78943062173664E-68 -4.06992694783753E-74 3.28002273675693E-80 -1.91810548978632E-86 7.67930790075804E-93 -1.88161895479127E-99 2.12692093787851E-106 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }
                else if (m_dIRange == 4E-12)
                {
                    // The 4E-12 phase again starts its lowest band at 0.001 rather than 0.01,
                    // matching the 4E-12 magnitude bands.
                    if (m_dFrequency >= 0.001 && m_dFrequency <= 5)
                    {
                        Polynomial PolyCal = new Polynomial(new DoubleVector("[ -0.0379137871038378 -384.60784278246 -143.063830223566 12600.0927816204 -86321.8813685736 342973.994242365 -926398.479315276 1796267.10718536 -2571678.21550028 2766974.24288005 -2262999.57650933 1415830.88276497 -678615.372468561 248221.861238181 -68571.8092892645 14033.022554578 -2058.15150583229 204.187036660191 -12.2527080133374 0.335298053665452 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 5 && m_dFrequency <= 100)
                    {
                        // (5, 100] phase band for 4E-12.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -74.3470344777975 -5.3938964222726 1.08395967544445 0.510920236568231 -0.252290883806842 0.0506758490874092 -0.00606462545767444 0.000486902021366488 -2.78662101415237E-05 1.17969512566789E-06 -3.78431874728469E-08 9.34533321188627E-10 -1.79384017504052E-11 2.68848960671264E-13 -3.14483808689179E-15 2.85496077892356E-17 -1.98739316990999E-19 1.03897589780415E-21 -3.94082071597574E-24 1.02229950641739E-26 -1.61989884606191E-29 1.18074620918118E-32 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 100 && m_dFrequency <= 1000)
                    {
                        // (100, 1000] phase band for 4E-12.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -2408.29443175462 172.369208370814 -5.40694995113939 0.0985685940420508 -0.00117578059731631 9.80853165858258E-06 -5.96994320819758E-08 2.72796877943862E-10 -9.54375892491608E-13 2.5899440060323E-15 -5.4951360184056E-18 9.1458060520592E-21 -1.19261871103765E-23 1.21097199793596E-26 -9.4569321670254E-30 5.56212294593708E-33 -2.38025345112724E-36 6.98718489061729E-40 -1.256880602976E-43 1.04376987477878E-47 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // (1000, 10000] phase band for 4E-12.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ -363.061070091215 2.56293002880416 -0.00787670055890501 1.40161502237662E-05 -1.6212615235637E-08 1.29853614231596E-11 -7.49236293313732E-15 3.19684282855573E-18 -1.02615792342167E-21 2.50312862968627E-25 -4.65729889056058E-29 6.58874006816914E-33 -7.00312095911937E-37 5.44864763183705E-41 -2.9364737655358E-45 9.49076848253934E-50 -7.57266947614523E-55 -7.31238397243761E-59 2.9876880401277E-63 -3.82527621545447E-68 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                    else if (m_dFrequency > 10000)
                    {
                        // Top phase band for 4E-12. This is the last range branch for Phase.
                        Polynomial PolyCal = new Polynomial(new DoubleVector(@"[ 81.9291084404973 -0.0201152834857089 1.78080378638085E-06 -8.91060252858938E-11 2.6860373282786E-15 -5.24219784983623E-20 6.96169749412824E-25 -6.51429816304551E-30 4.3961522211204E-35 -2.1639813877589E-40 7.72965070468292E-46 -1.92761124643977E-51 2.87745806056272E-57 -1.91104030089761E-64 -1.18093971793295E-68 3.53940755954039E-74 -6.2040634016458E-80 7.49454983148858E-86 -6.44859204462897E-92 3.9091969378932E-98 -1.59355252718978E-104 3.93041842480119E-111 -4.43888086285133E-118 ]".Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator)));
                        OneVariableFunction Poly = PolyCal as OneVariableFunction;
                        dRetVal = m_dPhase + Poly.Evaluate(m_dFrequency);
                    }
                }

                // The phase status offsets are subtracted from the running value. They use the
                // same bits and the same four bands from 1000 to 1000000 as the magnitude factors,
                // and frequencies outside those bands get no status offset.
                if ((m_uiStatus & 16u) != 0)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Linear offset for bit 16. At frequency 5000 it is 4.877173e-06 × 5000 −
                        // 0.002884118 ≈ 0.0215, so the phase drops by about 0.0215.
                        dRetVal = dRetVal - (4.877173e-06 * m_dFrequency - 0.002884118);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        dRetVal = dRetVal - (2.62568e-06 * m_dFrequency + 0.02333623);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        // Cubic offset for (100000, 500000]. The whole bracketed expression is
                        // subtracted, so its negative terms raise the phase.
                        dRetVal = dRetVal - (-5.69937e-18 * Math.Pow(m_dFrequency, 3) - 1.68609e-12 * Math.Pow(m_dFrequency, 2) + 3.876554e-06 * m_dFrequency - 9.098895e-02);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // Quadratic offset for the top bit-16 band.
                        dRetVal = dRetVal - (-1.272525e-11 * Math.Pow(m_dFrequency, 2) + 1.050368e-05 * m_dFrequency - 1.343994);
                    }
                }
                // Bit 32 is applied independently of bit 16; with both set, both offsets are
                // subtracted.
                if ((m_uiStatus & 32u) != 0)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Linear bit-32 offset for (1000, 10000].
                        dRetVal = dRetVal - (2.024667e-05 * m_dFrequency - 0.002263818);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        dRetVal = dRetVal - (2.009583e-05 * m_dFrequency + 0.001270461);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        // Cubic bit-32 offset for (100000, 500000].
                        dRetVal = dRetVal - (-1.019461e-17 * Math.Pow(m_dFrequency, 3) - 1.829229e-11 * Math.Pow(m_dFrequency, 2) + 2.217268e-05 * m_dFrequency - 1.928140e-02);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // Top bit-32 band up to 1000000.
                        dRetVal = dRetVal - (-3.163173e-11 * Math.Pow(m_dFrequency, 2) + 2.710596e-05 * m_dFrequency - 4.591412e-01);
                    }
                }
                // Bit 64 gets its own offsets over the same bands.
                if ((m_uiStatus & 64u) != 0)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Both terms are negative, so subtracting this expression raises the phase
                        // for any frequency in (1000, 10000].
                        dRetVal = dRetVal - (-6.166443e-06 * m_dFrequency - 0.003828421);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        // At 50000 the expression is −4.983367e-06 × 50000 − 2.1e-22 ≈ −0.2492, so
                        // the phase increases by about 0.2492.
                        dRetVal = dRetVal - (-4.983367e-06 * m_dFrequency - 2.111284e-22);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        // Cubic bit-64 offset for (100000, 500000].
                        dRetVal = dRetVal - (1.173489e-17 * Math.Pow(m_dFrequency, 3) - 2.061784e-12 * Math.Pow(m_dFrequency, 2) - 5.063704e-06 * m_dFrequency - 0.00144165);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // Top bit-64 band up to 1000000.
                        dRetVal = dRetVal - (1.735648e-11 * Math.Pow(m_dFrequency, 2) - 1.606834e-05 * m_dFrequency + 2.076552);
                    }
                }
                // Bit 128 is the last phase status offset.
                if ((m_uiStatus & 128u) != 0)
                {
                    if (m_dFrequency > 1000 && m_dFrequency <= 10000)
                    {
                        // Linear bit-128 offset for (1000, 10000]; subtracting its negative value
                        // raises the phase.
                        dRetVal = dRetVal - (-2.037677e-05 * m_dFrequency - 0.002758802);
                    }
                    else if (m_dFrequency > 10000 && m_dFrequency <= 100000)
                    {
                        dRetVal = dRetVal - (-2.091294e-05 * m_dFrequency + 0.002074699);
                    }
                    else if (m_dFrequency > 100000 && m_dFrequency <= 500000)
                    {
                        // Cubic bit-128 offset for (100000, 500000].
                        dRetVal = dRetVal - (1.353925e-17 * Math.Pow(m_dFrequency, 3) + 1.640729e-11 * Math.Pow(m_dFrequency, 2) - 2.21146e-05 * m_dFrequency - 6.474097e-02);
                    }
                    else if (m_dFrequency > 500000 && m_dFrequency <= 1000000)
                    {
                        // Top bit-128 band up to 1000000.
                        dRetVal = dRetVal - (3.428794e-11 * Math.Pow(m_dFrequency, 2) - 2.957971e-05 * m_dFrequency + 0.9030703);
                    }
                }

                // Raw phase + range offset (or 0) − each applicable status offset.
                return dRetVal;
            }
        }
        /// <summary>
        /// Rectangular real part built from the corrected polar pair. Each read runs both the
        /// Magnitude and the Phase getter, so up to two coefficient strings are parsed.
        /// </summary>
        public Double Real
        {
            get
            {
                // Dividing by 57.295779 (≈ 180/π) turns degrees into radians for Math.Cos. With
                // magnitude 2 and phase 60 this gives 2 × cos(1.0472) = 2 × 0.5 = 1.
                return Magnitude * Math.Cos(Phase / 57.295779);
            }
        }
        /// <summary>
        /// Rectangular imaginary part. It recomputes Magnitude and Phase on its own rather than
        /// sharing work with Real.
        /// </summary>
        public Double Imaginary
        {
            get
            {
                // The same degree-to-radian step as Real, using Math.Sin. Magnitude 2 at phase 60
                // gives about 2 × 0.866 = 1.732. A negative phase gives a negative imaginary part,
                // and 90 gives about the full magnitude.
                return Magnitude * Math.Sin(Phase / 57.295779);
            }
        }
    }
}
