/*
 * Computes the decibel spectrum of a real sample array. The input is cut to the largest
 * power-of-two length, and an iterative radix-2 FFT runs in place on separate real (d) and
 * imaginary (R) arrays using bit-reversed twiddle indices. A bit-reversal pass then restores
 * natural order, and BitReverse serves both steps. Only the first half of the bins is returned.
 */
using System;

namespace LanriLor.Utility
{
   public static class FourierTransformer
    {
        /// <summary>
        ///  以Db为单位的FFT
        /// </summary>
        public static double[] FFTDb(double[] source)
        {

            int pointCount = source.Length;

            // The length is truncated to a power of two, e.g. 1000 samples give m = 9 and 512
            // points. Samples beyond that are ignored.
            int m = (int)(Math.Log(pointCount) / Math.Log(2.0));
            if (pointCount > 0)
                pointCount = 1 << m;

            // The butterfly span is half the length at the first stage and halves after each
            // stage.
            int count = pointCount / 2;
            // 变换系数第二角标
            int nv, j = m - 1;


            double[] d = new double[pointCount];
            double[] R = new double[pointCount];
            for (int i = 0; i < pointCount; i++)
            {
                d[i] = source[i];
                R[i] = 0;
            }
             
            //进行FFT
            double realTemp, imgTemp, nu;
            int ndex, loop;


            double cosNu,
           sinNu;


            double[] result = new double[count];
            for (int L = 1; L <= m; L++)
            {
                for (int k = 0; k < pointCount; )
                {
                    for (int n = 1; n <= count; n++)
                    {
                        // k >> j keeps the block bits of k, and reversing them over m bits gives
                        // the twiddle angle 2π·nv/N.
                        nv = BitReverse(k >> j, m);
                        nu = 2 * Math.PI * nv / pointCount;
                        cosNu = Math.Cos(nu);
                        sinNu = Math.Sin(nu);
                        // These two lines multiply the partner element by e^(-i·nu) before the add
                        // and subtract.
                        realTemp = d[k + count] * cosNu +
                     R[k + count] * sinNu;
                        imgTemp = R[k + count] * cosNu -
                     d[k + count] * sinNu;
                        d[k + count] = d[k] - realTemp;
                        R[k + count] = R[k] - imgTemp;
                        d[k] = d[k] + realTemp;
                        R[k] = R[k] + imgTemp;
                        k++;
                    }
                    // Skips the partner half of the block just processed.
                    k = k + count;
                }
                j--;




                count /= 2;


            }
            for (loop = 0; loop < pointCount; loop++)
            {
                ndex = BitReverse(loop, m);
                // Each pair is swapped only once, when the reversed index is the larger one.
                if (ndex > loop)
                {
                    realTemp = d[loop];
                    imgTemp = R[loop];
                    d[loop] = d[ndex];
                    R[loop] = R[ndex];
                    d[ndex] = realTemp;
                    R[ndex] = imgTemp;
                }
            }
            //做幅度变化
            for (int i = 0; i < (pointCount / 2); i++)
            {
                // 10·log10 of the magnitude, not of the power. A zero bin gives negative infinity.
                result[i] = 10 * Math.Log10(((float)Math.Sqrt(d[i] * d[i] + R[i] * R[i])));
            }

            return result;
        }



        /// <summary>
        /// Reverses the low nu bits of j. E.g. j = 1 with nu = 3: k goes 1, 2, 4, so 001 becomes
        /// 100.
        /// </summary>
        private static int BitReverse(int j, int nu)
        {
            // j 倒位数的原数, nu 是 2 的幂数, 如 2^10=1024, nu=10;
            int j2;
            int j1 = j;
            int k = 0;
            for (int i = 1; i <= nu; i++)
            {
                j2 = j1 / 2;
                k = 2 * k + j1 - 2 * j2;
                j1 = j2;
            }
            return k;


        }
    }
}
