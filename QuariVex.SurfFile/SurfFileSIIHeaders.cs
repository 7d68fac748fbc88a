/*
 * Plain field holders for the binary header sections of the .sii format, filled one field at a
 * time by the LoadFileHeader helpers in SurfFileSII. The byte layout is set by the read order in
 * those helpers, not by the order of declarations here. Nested objects and arrays are created up
 * front so the reader can assign into them by index.
 */
namespace QuariVex.SurfFile
{
    internal class GLB_SPIHEADER
    {
        public short wVersion;
        public short wDataKind;
        public int dwFileSize;
        public int dwHeaderSize;
        /// <summary>
        /// Sized to the 16 and 22 characters ReadCharArray copies; a shorter array would throw
        /// while being filled.
        /// </summary>
        public char[] szMark = new char[16];
        public short[] anDate = new short[6];
        public char[] szComment = new char[22];
    }

    internal class GLB_IMAGEHEADER
    {
        public short nEcScan;
        /// <summary>
        /// The height for one raw count. LoadFileDataArea computes z = (raw − owZ.Amin) × rVlsb ×
        /// 1e-9 in metres, then subtracts the mean.
        /// </summary>
        public double rVlsb;
        public short nOutputChannel;
        public int dwDim;
        public short nDataSign;
        public bool fDirection;
        public double rZavr;
        public double rNfmGainA;
        public double rAfmSens;
        public double rThreshold;
        public bool fOrigin;
        public double rOrigin;
        public double rFrictionSens;
        public bool fQcReverse;
        public short nDoneLinearize;
        public short nDoneFFT;
        public short nDoneLocalFilter;
        public short nDoneTilt;
        public short nDoneFlatten;
        public bool fDoneCalibrate;
        public short nScannerType;
        public int dwScanKind;
        public short cMask;
        public double rVeModAmplitude;
        public double rVePhase;
        public double rVeAmplitude;
        public double rVeAddSens;
        public double rVeaFactor;
        public double rVeElasticity;
        public char[] szLiquidName = new char[22];
        public RPOINT orVspan = new RPOINT();
        /// <summary>
        /// Amin is subtracted from every raw 16-bit sample before scaling.
        /// </summary>
        public WRANGE owZ = new WRANGE();
        public COLORDATA sColorPal = new COLORDATA();
        public TONE_PARA sTonePara = new TONE_PARA();
        /// <summary>
        /// The entries are objects, so the array holds 40 nulls until the constructor fills it. The
        /// reader writes into each entry's fields.
        /// </summary>
        public NRECT[] aoMask = new NRECT[40];
        public RSOLID rsWorldPos = new RSOLID();

        public GLB_IMAGEHEADER()
        {
            for (int i = 0; i < 40; i++)
            {
                aoMask[i] = new NRECT();
            }
        }
    }

    internal class GLB_SCAN_TBL
    {
        public double rTunnelI;
        public double rForceRef;
        public double rAmpRef;
        public double rIGain;
        public double rPLpf;
        public double rPGain;
        public short nTipRef;
        public short nFeedBack;
        /// <summary>
        /// LoadFileCreateData multiplies this by orPzt.Ax or Ay and by 1e-9, then divides by
        /// nPixels − 1 or nLines − 1 to get the pitch in metres.
        /// </summary>
        public double rScanArea;
        public double rScanSpeed;
        /// <summary>
        /// Grid width and height passed to Data3DDouble.Create. A value of 1 makes the pitch divide
        /// by zero.
        /// </summary>
        public short nPixels;
        public short nLines;
        public double rRotation;
        public double rInputGain;
        public double rInputOffset;
        public double rInputLpf;
        public short nTypeIndex;
        public bool fTilt;
        public short nAutoLinearize;
        public short nScanMode;
        public double rSamplePotential;
        public double rSmmForceRef;
        public double rSmmIGain;
        public double rPotentialOffset;
        public int nDispSize;
        public short nModulation;
        public double rModAmplitude;
        public double rModFrequency;
        public short nSigRange;
        public short nSigGain;
        public double rAddSens;
        public bool fTrace;
        public double rDistance;
        public double rTraceRatio;
        public short nSmmMode;
        public double rSmmVoltage;
        public short nSmmFeedBack;
        public double rKfmAmpRef;
        public short nDfmFeedBack;
        public double rPhaseRef;
        public double rFreqRef;
        public short nPhaseShift;
        public short nAODuty;
        public double rTimeConst;
        public short nInputGain;
        public short nSmart;
        public short nDamper;
        public short nTraceVib;
        public double rTraceFreq;
        public short nSSPMover;
        public double rAdhesionAmp;
        public double rAdhesionFreq;
        public double rTraceDelay;
        public double rTraceDelaySecm;
        /// <summary>
        /// Clamped to at least 1 on read, because LoadFileCreateData divides the y pitch by it.
        /// </summary>
        public short nRectScanRatio;
        public char[] szName = new char[22];
        public double[] arBias = new double[2];
        public RPOINT sScanPos = new RPOINT();
        /// <summary>
        /// The constructor creates each entry, and the reader then replaces para with the 54 bytes
        /// it reads.
        /// </summary>
        public GLB_OUTPUT[] sOutput = new GLB_OUTPUT[4];
        public short[] nDataType = new short[4];
        public double[] arBias2 = new double[2];

        public GLB_SCAN_TBL()
        {
            for (int i = 0; i < 4; i++)
            {
                sOutput[i] = new GLB_OUTPUT();
            }
        }
    }

    internal class GLB_SCANNER_TBL
    {
        public char[] szName = new char[22];
        /// <summary>
        /// Ax and Ay scale the scan area in x and y in LoadFileCreateData.
        /// </summary>
        public RSOLID orPzt = new RSOLID();
        public RSOLID orSensor = new RSOLID();
        public RPOINT oMoffset = new RPOINT();
    }

    internal class WRANGE
    {
        public ushort Amin;
        public ushort Amax;
    }

    internal class RPOINT
    {
        public double Ax;
        public double Ay;
    }

    internal class RSOLID
    {
        public double Ax;
        public double Ay;
        public double Az;
    }

    internal class RGBQUAD
    {
        public byte rgbBlue;
        public byte rgbGreen;
        public byte rgbRed;
        public byte rgbReserved;
    }

    internal class NRECT
    {
        public int Ax1;
        public int Ay1;
        public int Ax2;
        public int Ay2;
    }

    internal class COLORDATA
    {
        public short nKind;
        public short nNum;
        public RGBQUAD sBackColor = new RGBQUAD();
        public short[] z = new short[20];
        /// <summary>
        /// Holds 20 colour entries, one for each value in z; the reader fills 20 pairs.
        /// </summary>
        public RGBQUAD[] c = new RGBQUAD[20];

        public COLORDATA()
        {
            for (int i = 0; i < 20; i++)
            {
                c[i] = new RGBQUAD();
            }
        }
    }

    internal class TONE_PARA
    {
        public bool fOnOff;
        public double rMin;
        public double rMax;
    }

    internal class GLB_OUTPUT
    {
        public byte[] para = new byte[54];
    }
}
