/*
 * Empty entity type for an incidence, with no data or behaviour.
 */
namespace LibreriaCadenaProduccion.Entidades
{
    public class ClsIncidencia
    {
    }
}
