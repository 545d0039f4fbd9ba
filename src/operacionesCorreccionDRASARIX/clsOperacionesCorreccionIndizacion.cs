/*
 * Maps a count of documents to an inspection sample size and to an allowed number of defects in
 * that sample. Both static methods share the same count bands (1–8, 9–15, 16–25, 26–50, 51–90,
 * 91–150, 151–280, 281–500, 501–1200, 1201 and up), so changing a band edge in one method means
 * changing it in the other to keep each sample paired with its tolerance. The tolerance also
 * depends on a numeric quality code read from the application settings. Neither method keeps
 * state, and they can be called in any order.
 */
using System;
using System.Drawing.Drawing2D;

namespace Digitalización.operacionesCorreccionDRASARIX
{
    public class clsOperacionesCorreccionIndizacion
    {
        /// <summary>
        /// Empty constructor; the class holds no fields, so an instance adds nothing over calling
        /// the static methods directly.
        /// </summary>
        public clsOperacionesCorreccionIndizacion()
        {

        }

        //Formula ISO2859.1, Generalidades
        public static Object obtenerDocumentos(int cantidaddocumentos)
        {
            // The result is a boxed int, so callers must cast or convert it. The initial 1 is
            // returned only when no band matches, which happens for zero or negative counts.
            object muestra = 1;

            // The bands are contiguous and non-overlapping, so exactly one branch fires for any
            // positive count; the non-short-circuit & evaluates both comparisons, which has no
            // side effects here.
            if (cantidaddocumentos >= 1 & cantidaddocumentos <= 8)
            {
                muestra = 2;

            }
            else if (cantidaddocumentos >= 9 & cantidaddocumentos <= 15)
            {
                muestra = 3;
            }
            else if (cantidaddocumentos >= 16 & cantidaddocumentos <= 25)
            {
                muestra = 5;
            }
            else if (cantidaddocumentos >= 26 & cantidaddocumentos <= 50)
            {
                muestra = 8;
            }
            else if (cantidaddocumentos >= 51 & cantidaddocumentos <= 90)
            {
                muestra = 13;
            }
            else if (cantidaddocumentos >= 91 & cantidaddocumentos <= 150)
            {
                muestra = 20;
            }
            else if (cantidaddocumentos >= 151 & cantidaddocumentos <= 280)
            {
                muestra = 32;
            }
            else if (cantidaddocumentos >= 281 & cantidaddocumentos <= 500)
            {
                muestra = 50;
            }
            else if (cantidaddocumentos >= 501 & cantidaddocumentos <= 1200)
            {
                muestra = 80;
            }
            else if (cantidaddocumentos >= 1201)
            {
                muestra = 125;
            }

            // Example: 100 documents fall in the 91–150 band and return a sample of 20; 300
            // documents return 50.
            return muestra;
        }

        //Tablas ISO2859
        public static Object obtenerTolerancia(int cantidadDocumentos)
        {
            // Stays 0 for zero or negative counts, since none of the bands below match them.
            object tolerancia = 0;

            // Read from settings on every call, so a changed setting takes effect on the next call
            // without restarting the calculation.
            int codigonivelcalidad = Convert.ToInt32(Digitalización.My.MySettings.Default.PorcentajeTolerancia);

            // Counts up to 25 allow no defects whatever the quality code.
            if (cantidadDocumentos >= 1 & cantidadDocumentos <= 8)
            {
                tolerancia = 0;

            }
            else if (cantidadDocumentos >= 9 & cantidadDocumentos <= 15)
            {

                tolerancia = 0;

            }
            else if (cantidadDocumentos >= 16 & cantidadDocumentos <= 25)
            {

                tolerancia = 0;

            }
            else if (cantidadDocumentos >= 26 & cantidadDocumentos <= 50)
            {

                // From 26 to 50 documents only code 400 permits one defect; every other code gives
                // 0.
                if (codigonivelcalidad == 400)
                {
                    tolerancia = 1;

                }
                else
                {
                    tolerancia = 0;
                }

            }
            else if (cantidadDocumentos >= 51 & cantidadDocumentos <= 90)
            {

                // Both 400 and 250 permit one defect in this band; the single | is a plain logical
                // or of two bool results.
                if (codigonivelcalidad == 400 | codigonivelcalidad == 250)
                {
                    tolerancia = 1;
                }
                else
                {
                    tolerancia = 0;
                }

            }
            else if (cantidadDocumentos >= 91 & cantidadDocumentos <= 150)
            {
                // Codes 100 and 65 are not listed here, so they fall to the default and permit no
                // defects.
                switch (codigonivelcalidad)
                {
                    case 400:
                        {
                            tolerancia = 2;
                            break;
                        }

                    case 250:
                        {
                            tolerancia = 1;
                            break;
                        }

                    default:
                        {

                            tolerancia = 0;
                            break;
                        }

                }
            }
            else if (cantidadDocumentos >= 151 & cantidadDocumentos <= 280)
            {
                // From 151 to 280 documents all four recognised codes (400, 250, 100, 65) appear;
                // the larger the code, the more defects are allowed.
                switch (codigonivelcalidad)
                {
                    case 400:
                        {
                            tolerancia = 3;

                            break;
                        }

                    case 250:
                        {
                            tolerancia = 2;

                            break;
                        }

                    case 100:
                        {
                            tolerancia = 1;

                            break;
                        }

                    // Gives the same result as the default, so code 65 allows nothing in this
                    // band.
                    case 65:
                        {
                            tolerancia = 0;

                            break;
                        }

                    default:
                        {
                            tolerancia = 0;
                            break;
                        }

                }
            }
            else if (cantidadDocumentos >= 281 & cantidadDocumentos <= 500)
            {
                // Example: 300 documents with code 250 give a tolerance of 3 against the sample of
                // 50 that obtenerDocumentos returns for the same count.
                switch (codigonivelcalidad)
                {
                    case 400:
                        {

                            tolerancia = 5;


                            break;
                        }

                    case 250:
                        {

                            tolerancia = 3;


                            break;
                        }

                    case 100:
                        {


                            tolerancia = 1;

                            break;
                        }

                    case 65:
                        {


                            tolerancia = 1;

                            break;
                        }

                    default:
                        {

                            tolerancia = 0;
                            break;
                        }

                }

            }
            else if (cantidadDocumentos >= 501 & cantidadDocumentos <= 1200)
            {
                // Tolerances grow with the band: for code 400 they run 1, 1, 2, 3, 5, 7 and then
                // 10 from 26 documents upward.
                switch (codigonivelcalidad)
                {
                    case 400:
                        {
                            tolerancia = 7;

                            break;
                        }

                    case 250:
                        {
                            tolerancia = 5;

                            break;
                        }

                    case 100:
                        {
                            tolerancia = 2;

                            break;
                        }

                    case 65:
                        {

                            tolerancia = 1;

                            break;
                        }

                    default:
                        {

                            tolerancia = 0;
                            break;
                        }

                }
            }
            else if (cantidadDocumentos >= 1201)
            {
                switch (codigonivelcalidad)
                {
                    case 400:
                        {

                            tolerancia = 10;

                            break;
                        }

                    case 250:
                        {

                            tolerancia = 7;

                            break;
                        }

                    case 100:
                        {

                            tolerancia = 3;

                            break;
                        }

                    case 65:
                        {

                            tolerancia = 2;

                            break;
                        }

                    // Any code other than 400, 250, 100 or 65 yields zero tolerance in every band,
                    // so an unexpected setting value silently means no defects allowed.
                    default:
                        {

                            tolerancia = 0;
                            break;
                        }

                }


            }


            // Returned boxed like the sample size, so callers convert it before comparing it with
            // a defect count.
            return tolerancia;
        }
    }
}
